/*
 * Static shortcuts to the main and audio system singletons; audio goes through SingletonAuto.
 */
using UnityEngine;

public static class Systems
{
    public static SystemMain Main
    {
        get
        {
            return Singleton<SystemMain>.Get;
        }
    }

    public static SystemAudio Audio
    {
        get
        {
            return SingletonAuto<SystemAudio>.Get;
        }
    }
}
