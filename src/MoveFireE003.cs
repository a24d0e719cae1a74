/*
 * Runs a slow, heavily armoured enemy that moves straight down the field without veering. Each
 * firing interval it spends one shot on four tama003 bullets side by side. Hits drain a large
 * hitLimit. At zero, des slows and sinks it, stops firing, adds 160 points unless the player is
 * dead, and schedules Destroy. That delay is two seconds after a bullet collision or ramming, and
 * one second after trigger damage. Destroy removes the object and rolls a capsule drop with better
 * odds than the smaller enemies.
 */
using UnityEngine;

public class MoveFireE003 : MonoBehaviour
{
    // 弾を入れるために公開する
    public GameObject tama003;

    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;


    float Speed;
    /// <summary>
    /// Read from gameMain once, when the instance is constructed.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    int noOfBullet;
    Vector3 Pos, ePos;
    float interval, intervalDef;
    /// <summary>
    /// Starts at 60: sixty bullet collisions, or about 150 trigger-stay steps at 0.4 each.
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
        Speed = 8.0f;
        // Base 30 volleys plus 2 per loop, e.g. 32 when roopNo is 1.
        noOfBullet = 30 + StageController.roopNo * 2;   //ループ回数で、数を加算
        hitLimit = 60f;
        intervalDef = 0.5f;
        getScore = 160;
        interval = 0f;
        audioSource = GetComponent<AudioSource>();
        des = false;
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;
        // This enemy sinks at 0.1 per frame, half the rate used by the other enemies, and its
        // speed still decays 2% per frame.
        if (des)
        {
            Speed *= 0.98f;
            ePos.y -= 0.1f;
        }
        else
        {
            ePos.y = 40;
        }
        ePos.z -= Speed * Time.deltaTime;
        this.transform.position = ePos;
        // Passing zlimit2 removes the enemy directly, with no score and no drop.
        if (ePos.z < zlimit2)
        {
            Destroy(this.gameObject);
        }


        Pos = this.transform.position;
        interval += Time.deltaTime;
        // Fires when z is below -410, shots remain, the player is alive, this enemy is not dying,
        // and more than 0.5 s have passed since the last volley.
        if (Pos.z < -410 && noOfBullet > 0 && !myShipCollision.des && !des && interval > intervalDef)
        {
            noOfBullet--;
            // The x offsets build up along the way: -6, then -4, then +4, then +6 from the enemy's
            // x, leaving a gap in the middle.
            Pos.x -= 6;
            GameObject tama003Instance = Instantiate(tama003, Pos, Quaternion.identity);
            tama003Instance.tag = "tamaE";
            // Pos is left 6 to the right after the volley. It is overwritten at the top of the
            // next Update, so the shift does not carry over.
            Pos.x += 2;
            tama003Instance = Instantiate(tama003, Pos, Quaternion.identity);
            tama003Instance.tag = "tamaE";
            Pos.x += 8;
            tama003Instance = Instantiate(tama003, Pos, Quaternion.identity);
            tama003Instance.tag = "tamaE";
            Pos.x += 2;
            tama003Instance = Instantiate(tama003, Pos, Quaternion.identity);
            tama003Instance.tag = "tamaE";
            interval = 0f;
        }

    }

    // hit時・消滅処理するっ
    // 通常Fire時
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // Each bullet collision removes one of the 60 points and destroys the bullet.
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


                if (!myShipCollision.des)
                {
                    gameMain.score += getScore;
                }

                float z = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0f, 0f, z);



                // A longer two-second delay than on the trigger path below, leaving more time for
                // the particles and sinking before removal.
                Invoke("Destroy", 2f);
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming ends the enemy at once, with no score, whatever hit points remain.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                audioSource.PlayOneShot(sound2);
            }
            GetComponent<ParticleSystem>().Play();
            Invoke("Destroy", 2f);
        }
    }

    void OnTriggerStay(Collider collision)
    {
        // Trigger overlap drains 0.4 per physics step and the bullet stays alive, so a long
        // overlap wears the enemy down steadily.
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

                // Only a one-second delay on this path, unlike the two seconds used after
                // collisions.
                Invoke("Destroy", 1f);
            }
        }
    }

    /// <summary>
    /// Invoked by name. Object.Destroy defers removal, so the drop roll still runs after it.
    /// </summary>
    void Destroy()
    {
        Destroy(this.gameObject);
        des = false;
        // Values run 0 to 19, giving a drop 5 times in 20: HP for 0, 1 and 2, and power for 3 and
        // 4.
        int capsuleType1 = Random.Range(0, 20);
        if (capsuleType1 < 5)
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
                    Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capHp";
                    break;
                case 3:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
                case 4:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
            }
        }
    }
}
