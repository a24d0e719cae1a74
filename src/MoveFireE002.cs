/*
 * Controls a faster enemy that flies down the field toward negative z and veers to a random side
 * from the halfway point. On each firing interval it spends one shot on a fan of three
 * TamaE005round bullets. Damage, death and drops work the same way as in the other enemy scripts.
 * Hits reduce hitLimit, and at zero des turns on the slow-and-sink branch of Update, blocks
 * firing, awards 15 points unless the player is dead, and schedules Destroy one second later. The
 * capsule drop uses Pos, which Update refreshes every frame.
 */
using UnityEngine;

public class MoveFireE002 : MonoBehaviour
{
    // 弾を入れるために公開する
    public GameObject tama00Round;

    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;


    float Speed;
    /// <summary>
    /// Snapshots of gameMain's static bounds, taken once when this instance is constructed.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    int noOfBullet;
    Vector3 Pos, ePos;
    float interval, intervalDef;
    /// <summary>
    /// Starts at 2: two collision hits at 1 each, or four trigger-stay steps at 0.5 each.
    /// </summary>
    float hitLimit;
    bool des;
    private int getScore;
    //waza
    private int RL;

    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        Speed = 16.0f;
        // Each volley costs one shot; roopNo 1 gives 7 volleys, or 21 bullets.
        noOfBullet = 5 + StageController.roopNo * 2;   //ループ回数で、数を加算
        hitLimit = 2f;
        getScore = 15;
        intervalDef = 0.8f;
        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0;
        //wazaskill
        RL = Random.Range(0, 2);
        if (RL == 0)
        {
            RL = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;
        // Speed shrinks by 2% per frame while dying, so both forward travel and bank angle fade;
        // alive enemies stay at y 40.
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
        //AI動き 本当はここに書くべきではないかも
        if (ePos.z < (zlimit2 - zlimit1) / 2 + zlimit1)
        {
            ePos.x += (Speed / 2) * Time.deltaTime * RL;
            this.transform.rotation = Quaternion.Euler(0f, 0f, Speed * -RL);
        }
        this.transform.position = ePos;
        // Leaving past zlimit2 removes the enemy without score or drop, since the Destroy method
        // is not involved.
        if (ePos.z < zlimit2)
        {
            Destroy(this.gameObject);
        }
        Pos = this.transform.position;
        interval += Time.deltaTime;
        //エネミー自機Fire
        if (Pos.z < -410 && noOfBullet > 0 && !myShipCollision.des && !des&&interval>intervalDef)
        {
            noOfBullet--;
            // Three bullets at deg 350, 360 and 370, a 20-unit fan. Their direction comes from how
            // TamaE005round reads deg.
            int deg = 350;
            for (int i = 0; i < 3; i++)
            {
                GameObject tama00RoundInstance = Instantiate(tama00Round, Pos, Quaternion.identity);
                // Each bullet's deg and speed are set right after Instantiate, before its own
                // Update runs in a later frame.
                tama00RoundInstance.GetComponent<TamaE005round>().deg = deg;
                tama00RoundInstance.GetComponent<TamaE005round>().bulltmSpeed = 20;
                tama00RoundInstance.tag = "tamaE";
                deg += 10;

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
            hitLimit -= 1;
            if (StageController.soundSwitch == 1)
            {
                audioSource.PlayOneShot(sound1);
            }
            // Renamed so that other same-frame handlers looking for "tama" skip it before the
            // deferred removal happens.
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

                // Score goes to the global gameMain.score, but only while the player is alive.
                if (!myShipCollision.des)
                {
                    gameMain.score += getScore;
                }
                // The int overload gives a random tilt from -45 to 44 degrees.
                float z = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0f, 0f, z);



                Invoke("Destroy", 1f);
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Zeroing hitLimit makes later bullet hits fail the hitLimit > 0 checks. No points are
            // added on this path.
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
        // Fires on every physics step of overlap, taking 0.5 per step and leaving the bullet in
        // place.
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            hitLimit -= 0.5f;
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
    /// Called by name through Invoke. The object is removed at the end of the frame, so the drop
    /// roll below still runs.
    /// </summary>
    void Destroy()
    {
        des = false;
        Destroy(this.gameObject);
        // 5 of 30 values drop something: 0 and 1 give HP, 2 and 3 give power, and 4 gives the
        // GapMuteki prefab tagged capMuteki.
        int capsuleType1 = Random.Range(0, 30);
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
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
                case 3:
                    Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capPower";
                    break;
                case 4:
                    Instantiate(GapMuteki, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90.0f)).tag = "capMuteki";
                    break;
            }
        }
    }
}
