/*
 * Controls a mid-sized enemy that drifts straight down the field toward negative z and, on each
 * firing interval, spends one of its volleys on a full ring of twelve TamaE005round bullets.
 * Damage, death and drops follow the same pattern as the other enemies. It has 6 hit points, and
 * at zero, des slows and sinks it, stops firing, adds 85 points unless the player is dead, and
 * schedules Destroy one second later to remove it and perhaps drop a capsule at Pos.
 */
using UnityEngine;

public class MoveFireE005 : MonoBehaviour
{
    // 弾を入れるために公開する
    public GameObject tama005;

    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;

    float Speed;
    /// <summary>
    /// Copies of gameMain's static limits, read when this component is constructed.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    int noOfBullet;
    Vector3 Pos, ePos;
    float interval, intervalDef;
    /// <summary>
    /// Six collision hits, or about fifteen trigger-stay steps at 0.4, bring this to zero.
    /// </summary>
    float hitLimit;
    bool des;
    private int getScore;

    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;

    void Start()
    {
        Speed = 15.0f;
        // 20 volleys plus 2 per loop, each worth twelve bullets; roopNo 1 gives 22 volleys.
        noOfBullet = 20 + StageController.roopNo*2;   //ループ回数で、数を加算
        hitLimit = 6f;
        getScore = 85;
        intervalDef = 0.5f;
        interval = 0f;
        audioSource = GetComponent<AudioSource>();
        des = false;
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;
        // The dying branch shrinks Speed by 2% and lowers y by 0.2 per frame, while the live
        // branch pins y at 40.
        if (des)
        {
            Speed *= 0.98f;
            ePos.y -= 0.2f;
        }
        else
        {
            ePos.y = 40;
        }
        ePos.z -= Speed * Time.deltaTime;
        this.transform.position = ePos;
        // Leaving past zlimit2 removes the enemy without scoring or dropping anything.
        if (ePos.z < zlimit2)
        {
            Destroy(this.gameObject);
        }


        Pos = this.transform.position;
        interval += Time.deltaTime;
        // The volley gate: z below -410, volleys left, the player alive, not dying, and more than
        // 0.5 s since the last volley.
        if (Pos.z < -410 && noOfBullet > 0 && !myShipCollision.des && !des && interval > intervalDef)
        {
            noOfBullet--;
            int deg = 0;
            // deg goes 0, 30, 60 and so on up to 330, so twelve bullets cover the full 360 degrees
            // evenly at speed 20.
            for (int i = 0; i < 12 ; i++)
            {
                GameObject tama005Instance = Instantiate(tama005, Pos, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = 20;
                tama005Instance.tag = "tamaE";
                deg += 30;

            }
            interval = 0f;
        }

    }

    // hit時・消滅処理するっ
    // 通常Fire時
    void OnCollisionEnter(Collision collision)
    {
        // Only bullets tagged "tama" hurt, and only while hit points remain; each one removes a
        // full point.
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            hitLimit -= 1;
            if (StageController.soundSwitch == 1)
            {
                audioSource.PlayOneShot(sound1);
            }
            collision.gameObject.tag = "destroyed";
            Destroy(collision.gameObject);


            if (hitLimit <= 0)
            {
                des = true;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();


                // Adds 85 to the global score, unless the player has already died.
                if (!myShipCollision.des)
                {
                    gameMain.score += getScore;
                }

                float z = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0f, 0f, z);



                Invoke("Destroy", 1f);
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming the player kills this enemy outright, with no score.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                audioSource.PlayOneShot(sound2);
            }
            GetComponent<ParticleSystem>().Play();
            Invoke("Destroy", 1f);
        }
    }

    void OnTriggerStay(Collider collision)
    {
        // Overlap drains 0.4 per physics step, and the bullet stays in play.
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            hitLimit -= 0.4f;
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
                GetComponent<ParticleSystem>().Play();
                if (!myShipCollision.des)
                {
                    gameMain.score += getScore;
                }
                float z = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0f, 0f, z);

                Invoke("Destroy", 1f);
            }
        }
    }

    /// <summary>
    /// Run by name through Invoke, one second after death. Object.Destroy is deferred, so the
    /// capsule roll still takes place.
    /// </summary>
    void Destroy()
    {
        Destroy(this.gameObject);
        des = false;
        // A drop comes 3 times in 20: HP for 0, and power for 1 or 2.
        int capsuleType1 = Random.Range(0, 20);
        if (capsuleType1 < 3)
        {
            switch (capsuleType1)
            {
                case 0:
                    Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capHp";
                    break;
                case 1:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
                case 2:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
            }
        }
    }
}
