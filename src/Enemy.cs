/*
 * Drives one enemy that walks left each physics step until it passes its stop point, then
 * repeatedly drains the game's morale at a fixed rate. SetEndPosX and SetTargetString supply the
 * stop point and the text shown above it. OnTargeted flashes the enemy in a turret's colour, and
 * ReceiveAttack lowers health and resizes a health bar scaled from max health. At zero health a
 * death sequence hides the enemy, reports it to Waves and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    [SerializeField] AnimationClip m_idle;
    [SerializeField] AnimationClip m_walk;
    [SerializeField] AnimationClip m_attack;

    /// <summary>
    /// Start copies this into max health; the bar scale clamps outside 5 to 20, so the default 100
    /// gets a scale of 2.
    /// </summary>
    [SerializeField] float m_health = 100f; //R: 5-20
    [SerializeField] float m_speed = 0.05f;
    [SerializeField] float m_attackRate = 2f;
    [SerializeField] float m_attackDamage = 20f;

    [SerializeField] TextMesh m_textLetter;
    [SerializeField] TextMesh m_textMorse;

    [SerializeField] AudioCue m_deathSquelch;
    [SerializeField] AudioCue m_spawnSplash;

    [SerializeField] ParticleSystem m_gibs;

    Vector2 m_direction;

    /// <summary>
    /// Stays '0' until SetTargetString gets a non-empty string.
    /// </summary>
    char m_nextLetter = '0';
    string m_targetString;

    bool dead = false;

    float m_timeTillNextAttack;

    float m_speedMultiplier = 1f;

    float m_maxHealth = 100f;

    float m_randomDistanceToTurrets;

    Transform m_healthBarFront;

    float m_endPosX;

    public enum eEnemyType { type1, type2 }

    public void OnTargeted(int turretId)
    {
        StartCoroutine(CoroutineOnTargeted(turretId));
    }

    public void OnUntargeted(int turretId)
    {
    }

    public void SetShowMorse(bool show)
    {
        m_textMorse.gameObject.SetActive(show);
    }

    public void SetEndPosX(float endPos)
    {
        m_endPosX = endPos;
    }

    /// <summary>
    /// Three pulses take 0.42 s: each is 0.07 s enlarged and tinted, then 0.07 s normal. That
    /// matches the sprite flash duration, which runs at a 0.14 s rate.
    /// </summary>
    IEnumerator CoroutineOnTargeted(int turretId)
    {
        var flashData = new SpriteTinter.FlashTintData
        {
            m_colour = Singleton<Game>.Get.GetTurrets()[turretId].GetColor(),
            m_duration = 0.42f,
            m_rate = 0.14f
        };
        GetComponentInChildren<SpriteTinter>().StartFlash(flashData);

        for (int  i = 0;  i < 3;  i++)
        {

            m_textLetter.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            m_textLetter.color = Singleton<Game>.Get.GetTurrets()[turretId].GetColor();

            yield return new WaitForSeconds(0.07f);

            m_textLetter.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_textLetter.color = Color.white;

            yield return new WaitForSeconds(0.07f);
        }


    }

    void Start()
    {
        // range 5 to 20 maps from 2-4 
        m_maxHealth = m_health;

        m_direction = new Vector2(-1f, 0f); // left

        // Added to the stop point so that enemies halt at slightly different x positions.
        m_randomDistanceToTurrets = Random.Range(0f, 0.4f); //R: different enemies reaches in front of turrets

        GetComponentInChildren<PowerTools.SpriteAnim>().Play(m_walk);

        if(m_spawnSplash != null )
            m_spawnSplash.Play();

        // Maps max health 5 to 20 onto a scale of 4 to 2, clamped. For example, max 12.5 gives a
        // scale of 3, so the back bar is 37.5 wide.
        float healthBarScale = Mathf.Lerp(4f, 2f, Mathf.InverseLerp(5f, 20f, m_maxHealth));


        //R: bar progress
        var bar = transform.Find("HealthBar");
        if (bar != null)
        {
            var healthBack = bar.Find("HealthBack");
            if (healthBack != null)
            {
                healthBack.localScale = healthBack.localScale.WithX(m_maxHealth * healthBarScale);
            }

            m_healthBarFront = bar.Find("HealthFront");
            if (m_healthBarFront != null)
            {
                m_healthBarFront.localScale = m_healthBarFront.localScale.WithX(m_health * healthBarScale);
                // Shifts the front bar left by the missing health. For example, max 12.5, health
                // 7.5 and scale 3 give x = -0.15.
                m_healthBarFront.localPosition = new Vector3((-m_maxHealth + m_health) * healthBarScale * 0.01f, 0f, 0f);
            }
        }

    }

    void FixedUpdate()
    {
        if (Singleton<Game>.Get.GetGameOver())
            return;

        // Past the stop line the enemy stops walking and attacks; a dead enemy does neither while
        // it waits to be destroyed.
        if(transform.position.x > (m_endPosX + m_randomDistanceToTurrets))
        {
            if (!dead)
            {
                // Movement is per fixed step and is not multiplied by the time step, so speed is
                // in units per step.
                transform.position += (Vector3)m_direction * m_speed * m_speedMultiplier;
            }
        }
        else if (!dead)
        {
            // The timer starts at zero, so the first attack lands on the first step past the stop
            // point.
            if(m_timeTillNextAttack > 0f)
            {
                m_timeTillNextAttack -= Time.fixedDeltaTime;
            }
            else
            {
                GetComponentInChildren<PowerTools.SpriteAnim>().Play(m_attack);
                Singleton<Game>.Get.AttackMorale(m_attackDamage);
                m_timeTillNextAttack = m_attackRate;
            }

        }
    }

    public void SetTargetString( string targetString  )
    {
        // A null or empty string is ignored, and the previous target stays.
        if (string.IsNullOrEmpty(targetString) == false)
        {
            m_targetString = targetString;

            m_nextLetter = targetString[0];

            // shows all string
            m_textLetter.text = m_targetString;

            m_textMorse.text = Game.LetterToMorseString(GetNextTargetLetter());
        }
    }

    public string GetTargetString()
    {
        return m_targetString;
    }

    public char GetNextTargetLetter()
    {
        return m_nextLetter;
    }

    public void ReceiveAttack( float damageAmount )
    {
        if (dead)
            return;

        GetComponentInChildren<SpriteTinter>().AddTint(Singleton<Game>.Get.m_colorHitFlash, 0.1f);

        m_health -= damageAmount;

        if(m_healthBarFront != null)
        {
            // Same scale as in Start, so the bar keeps its initial proportions.
            float healthBarScale = Mathf.Lerp(4f, 2f, Mathf.InverseLerp(5f, 20f, m_maxHealth));
            m_healthBarFront.localScale = m_healthBarFront.localScale.WithX(m_health * healthBarScale);
            m_healthBarFront.localPosition = new Vector3((-m_maxHealth + m_health) * healthBarScale * 0.01f, 0f, 0f);
        }

        if (m_health <= 0)
        {
            // StartCoroutine runs DeathCoroutine up to its first yield at once, which sets dead,
            // so further hits return early and cannot start it twice. It is started by name, so
            // renaming the method breaks this call.
            StartCoroutine("DeathCoroutine");
        }


    }

    IEnumerator DeathCoroutine()
    {
        m_deathSquelch.Play();

        dead = true;

        GetComponentInChildren<SpriteRenderer>().enabled = false;

        m_textLetter.gameObject.SetActive(false);
        m_textMorse.gameObject.SetActive(false);

        //R: hide healthbar
        if(m_healthBarFront != null)
        {
            m_healthBarFront.parent.gameObject.SetActive(false);
        }

        if (m_gibs != null)
        {
            m_gibs.Play();
        }
        else {
            Debug.Log("no gibs");
        }

        // Leaves a second for the gibs and the squelch before Waves is told and the object is
        // destroyed.
        yield return new WaitForSeconds(1f);

        //R: remove enemy from list
        Singleton<Waves>.Get.OnEnemyKilled(this);
        Destroy(this.gameObject);

        yield return null;
    }

    public bool IsDead()
    {
        return dead;
    }

    /// <summary>
    /// Scales the per-step movement in FixedUpdate.
    /// </summary>
    void AnimSetSpeed(float multiplier)
    {
        m_speedMultiplier = multiplier;
    }

    void AnimReturnToIdle()
    {
        GetComponentInChildren<PowerTools.SpriteAnim>().Play(m_idle);
    }
}
