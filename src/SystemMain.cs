/*
 * Has no behaviour; it exists so that the scene's SystemMain can be found (the tests check
 * Systems.Main against it).
 */
using UnityEngine;

public class SystemMain : MonoBehaviour
{
}
