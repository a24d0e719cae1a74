/*
 * Drives one enemy craft that flies toward negative z at a fixed height, sways from side to side,
 * fires fans of five bullets once it passes z -410, and loses hits to player shots. Update moves
 * the craft, removes it past zlimit2 and fires. When either hit handler brings hitLimit to zero,
 * it sets des, adds score and schedules Destroy by name one second later through Invoke. While des
 * is true, Update lets the craft sink and slow instead of holding its height, and firing stops.
 * Destroy removes the object and may spawn a pickup at Pos, the last position Update recorded.
 */
using UnityEngine;
using System;

public class MoveFireE007 : MonoBehaviour
{
    public GameObject tama007;

    AudioSource audioSource;
    /// <summary>
    /// Counts volleys left, not bullets: each volley spends one and spawns five. With roopNo 1 this
    /// starts at 12.
    /// </summary>
    int noOfBullet;
    Vector3 Pos;
    float interval;
    float intervalDef;
    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;

    float Speed;
    Vector3 ePos;
    /// <summary>
    /// Remaining hits as a float. A bullet collision costs 1 and each physics step of trigger
    /// overlap costs 0.4, so 6 lasts six hits or about 15 overlapping steps.
    /// </summary>
    float hitLimit;
    /// <summary>
    /// Set from death until removal; it switches Update to the sinking path and blocks firing.
    /// </summary>
    bool des;
    int getScore;

    /// <summary>
    /// Phase of the sideways sway; ox, taken once in Start, is the x it sways around, and rr is the
    /// current offset.
    /// </summary>
    float t;
    float ox;
    float rr;

    /// <summary>
    /// Copied from gameMain's static bounds when the component is created; only zlimit2 is read
    /// here, as the far edge in negative z.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
    public AudioClip sound1;
    public AudioClip sound2;

    void Start()
    {
        Speed = 15.0f;
        noOfBullet = 10 + StageController.roopNo * 2;
        hitLimit = 6;
        getScore = 25;
        intervalDef = 1.0f;

        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0.0f;
        t = 0.0f;
        ox = transform.position.x;
    }
    void Update()
    {

        ePos = transform.position;
        if (des)
        {
            // Per frame, not per second: while dying, speed shrinks by 2% and the craft drops 0.2,
            // so the wreck slows and sinks.
            Speed = Speed * 0.98f;
            ePos.y -= 0.2f;

        }
        else
        {
            ePos.y = 40.0f;
        }

        ePos.z -= Speed * Time.deltaTime;

        // cos(t)*2 keeps x within ox±2, and the roll is ten times the offset, up to ±20 degrees. t
        // grows 0.05 per frame, so one full sway takes about 126 frames.
        rr = (float)Math.Cos(t) * 2;
        ePos.x = ox + rr;
        t += 0.05f;
        transform.rotation = Quaternion.Euler(0, 0, rr * 10);


        transform.position = ePos;
        if (ePos.z < zlimit2)
        {
            // Leaving past zlimit2 removes the craft with no pickup roll, because the class's own
            // Destroy method is not called here.
            Destroy(this.gameObject);
        }

        Pos = transform.position;

        interval += Time.deltaTime;
        // A volley needs all of these: the craft past z -410, volleys left, the player ship and
        // this craft both alive, and more than intervalDef (1 s) since the last volley.
        if (Pos.z < -410.0f &&
              noOfBullet > 0 &&
           myShipCollision.des == false &&
              des == false
            && interval > intervalDef)
        {
            noOfBullet--;

            // The five bullets get deg 320, 340, 360, 380 and 400, a fan in 20-degree steps, and
            // all get speed 20 on TamaE007round.
            int deg = 320;
            for (int i = 0; i < 5; i++)
            {
                GameObject tama007Instance = Instantiate(tama007, Pos, Quaternion.identity);
                tama007Instance.GetComponent<TamaE007round>().deg = deg;
                tama007Instance.GetComponent<TamaE007round>().bulltmSpeed = 20.0f;
                tama007Instance.tag = "tamaE";
                deg += 20;
            }
            interval = 0.0f;
        }

    }

    /// <summary>
    /// Invoked by name one second after death. Unity defers the object's removal to the end of the
    /// frame, so the pickup roll below still runs. Random.Range(0, 20) gives 0 to 19, and only 0 to
    /// 2 get past the early return: 1 in 20 spawns CapHp and 2 in 20 spawn CapPower.
    /// </summary>
    void Destroy()
    {
        des = false;
        Destroy(this.gameObject);
        int rand = UnityEngine.Random.Range(0, 20);
        if (rand >= 3)
        {
            return;
        }
        switch (rand)
        {
            case 0:
                GameObject cap0 = Instantiate(CapHp, Pos, Quaternion.Euler(0, UnityEngine.Random.Range(-30, 30), 90));
                cap0.tag = "capHp";
                break;
            case 1:
                GameObject cap1 = Instantiate(CapPower, Pos, Quaternion.Euler(0, UnityEngine.Random.Range(-30, 30), 90));
                cap1.tag = "capPower";
                break;
            case 2:
                GameObject cap2 = Instantiate(CapPower, Pos, Quaternion.Euler(0, UnityEngine.Random.Range(-30, 30), 90));
                cap2.tag = "capPower";
                break;
            default:
                break;
        }


    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama")
        {
            if (hitLimit > 0)
            {
                hitLimit--;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound1);
                }
                // Retagging before Destroy means any tag check later in the same frame no longer
                // sees this bullet as tama.
                collision.gameObject.tag = "destroyed";
                Destroy(collision.gameObject);
                // Once hitLimit reaches zero, further hits fail the hitLimit > 0 check. Score is
                // granted only while the player ship is alive.
                if (hitLimit <= 0)
                {
                    des = true;
                    if (StageController.soundSwitch == 1)
                    {
                        audioSource.PlayOneShot(sound2);
                    }
                    this.GetComponent<ParticleSystem>().Play();
                    if (myShipCollision.des == false)
                    {
                        gameMain.score += getScore;
                    }
                    // The int overload returns whole degrees from -45 to 44.
                    float z = UnityEngine.Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    Invoke("Destroy", 1.0f);
                }
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming the player ship kills this craft outright and awards no score.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                audioSource.PlayOneShot(sound2);
            }
            this.GetComponent<ParticleSystem>().Play();
            Invoke("Destroy", 1.0f);
        }
    }

    private void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama")
        {
            if (hitLimit > 0)
            {
                // Overlap with a tama trigger is reported every physics step, so damage builds at
                // 0.4 per step and the bullet is not removed.
                hitLimit = hitLimit - 0.4f;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound1);
                }
                if (hitLimit <= 0)
                {
                    des = true;
                    if (StageController.soundSwitch == 1)
                    {
                        audioSource.PlayOneShot(sound2);
                    }
                    this.GetComponent<ParticleSystem>().Play();
                    if (myShipCollision.des == false)
                    {
                        gameMain.score += getScore;
                    }
                    float z = UnityEngine.Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    Invoke("Destroy", 1.0f);
                }
            }
        }
    }
}
