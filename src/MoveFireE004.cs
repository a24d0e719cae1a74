/*
 * Moves a mid-sized enemy straight toward negative z and, on each firing interval, sprays a random
 * fan of TamaE005round bullets whose count grows with roopNo. Bullet collisions cost 1 hit point
 * and trigger overlap costs 0.4 per step, starting from 6. At zero, des turns on slowing, sinking
 * and a cease-fire, and adds 100 points unless the player is dead. Destroy follows one second
 * later, removing the object and sometimes dropping an HP or power capsule at the last Pos.
 */
using UnityEngine;

public class MoveFireE004 : MonoBehaviour
{
    // 弾を入れるために公開する
    public GameObject tama004;

    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;

    float Speed;
    /// <summary>
    /// Static field values from gameMain, captured once at construction.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    int noOfBullet;
    Vector3 Pos, ePos;
    float interval, intervalDef;
    /// <summary>
    /// 6 means six bullet collisions, or roughly fifteen trigger-stay steps at 0.4.
    /// </summary>
    float hitLimit;
    bool des;
    private int getScore;
    // Start is called before the first frame update

    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;

    void Start()
    {
        Speed = 15.0f;
        // Counts volleys, not bullets. Each volley below fires several bullets but decrements this
        // only once.
        noOfBullet = 10 + StageController.roopNo *2;   //ループ回数で、数を加算
        hitLimit = 6f;
        getScore = 100;
        intervalDef= 0.8f;
        interval = 0f;
        audioSource = GetComponent<AudioSource>();
        des = false;
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;
        // Once dying, the enemy loses 2% of its speed and 0.2 in y every frame; until then, y is
        // held at 40.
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
        // Past zlimit2 the object is removed straight away, skipping score and capsule.
        if (ePos.z < zlimit2)
        {
            Destroy(this.gameObject);
        }


        Pos = this.transform.position;
        interval += Time.deltaTime;
        // The gate needs z below -410, volleys left, the player alive, this enemy not dying, and
        // more than 0.8 s since the last volley.
        if (Pos.z < -410 && noOfBullet > 0 && !myShipCollision.des && !des && interval > intervalDef)
        {
            noOfBullet--;
            int deg = 0;
            // The fan grows with loops: 6 bullets at roopNo 0, 8 at roopNo 2.
            int bulletCnt = 6 + StageController.roopNo;
            for (int i = 0; i < bulletCnt; i++)
            {
                // Random.Range(0, 90) gives 0 to 89, so deg falls from -45 to 44, drawn again for
                // every bullet.
                deg = Random.Range(0, 90) - 45;
                GameObject tama004Instance = Instantiate(tama004, Pos, Quaternion.identity);
                // GetComponent is called twice on the same instance, once to set deg and once to
                // set speed 18, before the bullet's own Update runs.
                tama004Instance.GetComponent<TamaE005round>().deg = deg;
                tama004Instance.GetComponent<TamaE005round>().bulltmSpeed = 18;
                tama004Instance.tag = "tamaE";

            }
            interval = 0f;
            
        }

    }

    // hit時・消滅処理するっ
    // 通常Fire時
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // One point per bullet collision; the bullet is retagged and destroyed, so each bullet
            // counts once.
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


                // Points are skipped if the player has already died.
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
            // Collision with the player zeroes hit points, so later bullets fail the hitLimit > 0
            // guards. This path awards no score.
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
        // Each physics step of overlap with a "tama" trigger costs 0.4, and the bullet is not
        // removed.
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
    /// Called through Invoke("Destroy"). The engine removes the GameObject at the end of the frame,
    /// after the drop below has spawned.
    /// </summary>
    void Destroy()
    {
        Destroy(this.gameObject);
        des = false;
        // Drops 3 times in 20: HP for 0 and 1, and power for 2.
        int capsuleType1 = Random.Range(0, 20);
        if (capsuleType1 < 3)
        {
            switch (capsuleType1)
            {
                case 0:
                    Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capHp";
                    break;
                case 1:
                    Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capHp";
                    break;
                case 2:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
            }
        }
    }
}
