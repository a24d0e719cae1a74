/*
 * Drives one basic enemy. Each frame it flies toward negative z at a pinned height, veers to a
 * random side once it is a third of the way down the field, and fires single bullets on a timer
 * while its shot count lasts. Player bullets drain hitLimit, either by colliding or by lingering
 * in a trigger. At zero, des is set, which makes Update slow and sink the enemy and stops firing;
 * points are added unless the player is dead, and the private Destroy method is scheduled a second
 * later. That method removes the object and may drop a capsule at the last position Update stored
 * in Pos.
 */
using UnityEngine;

public class MoveFireE001 : MonoBehaviour
{
    // 弾を入れるために公開するっ
    public GameObject tama001;
    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;
    /// <summary>
    /// Instance field initializers copy gameMain's static limits when the component is constructed,
    /// so later changes to gameMain are not seen.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    float Speed;
    int noOfBullet;
    Vector3 Pos, ePos;
    float interval, intervalDef;
    /// <summary>
    /// Hit points. A bullet collision costs 1 and each trigger-stay step costs 0.5, so 2 means two
    /// collisions or four stay steps.
    /// </summary>
    float hitLimit;
    /// <summary>
    /// True from death until removal; while set, Update sinks and slows the object and firing is
    /// blocked.
    /// </summary>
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
        Speed = 13.0f;
        // e.g. roopNo 2 gives 5 + 4 = 9 shots.
        noOfBullet = 5 + StageController.roopNo * 2;   //ループ回数で、数を加算
        hitLimit = 2f;
        getScore = 10;
        intervalDef = 0.5f;
        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0;
        //wazaskill
        RL = Random.Range(0, 2);
        if (RL==0)
        {
            RL = -1;
        }

    }


    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;
        // Decay and sinking are applied once per frame, not scaled by deltaTime; while alive, y is
        // forced back to 40 every frame.
        if (des)
        {
            Speed *= 0.98f;
            ePos.y -= 0.2f;
        }
        else {
            ePos.y = 40;
        }
        ePos.z -= Speed * Time.deltaTime;
        //AI動き 本当はここに書くべきではないかも
        if (ePos.z < (zlimit2-zlimit1)/3 +zlimit1)
        {
            ePos.x += (Speed / 2) * Time.deltaTime * RL;
            this.transform.rotation = Quaternion.Euler(0f, 0f, Speed * -RL);
        }
        this.transform.position = ePos;
        // Object destruction takes effect at the end of the frame, so the firing code below still
        // runs this frame.
        if (ePos.z < zlimit2)
        {
            Destroy(this.gameObject);
        }


        Pos = this.transform.position;
        interval += Time.deltaTime;
        // Fires only when all of these hold: z below -410, shots left, player not dead, not dying,
        // and more than 0.5 s since the last shot.
        if (Pos.z < -410 && noOfBullet > 0 && !myShipCollision.des && !des&&interval>intervalDef)
        {
            noOfBullet--;
            GameObject tama001Instance = Instantiate(tama001, Pos, Quaternion.identity);
            tama001Instance.tag = "tamaE";
            interval = 0f;
        }

    }

    // hit時・消滅処理をするっ
    // 通常Fire時
    void OnCollisionEnter(Collision collision)
    {
        // The hitLimit > 0 guard stops bullets from hurting or scoring again once the enemy has
        // died.
        if (collision.gameObject.tag == "tama"&&hitLimit>0)
        {
            hitLimit -= 1f;
            if (StageController.soundSwitch == 1)
            {    audioSource.PlayOneShot(sound1);  }
            // Retagged before the deferred Destroy so that later checks for "tama" in this frame
            // no longer match the bullet.
            collision.gameObject.tag = "destroyed";
            Destroy(collision.gameObject);
           
           
            if (hitLimit <= 0)
            {
                des = true;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound2); }
                GetComponent<ParticleSystem>().Play();


                if (!myShipCollision.des) { 
                    gameMain.score += getScore;
                }

                float z = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0f, 0f, z);



                // Invoke finds the parameterless Destroy method below by name; the one-second
                // delay lets the particles and sinking play out.
                Invoke("Destroy", 1f);
            }
        } else if(collision.gameObject.tag == "myship"){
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

    /// <summary>
    /// Runs on every physics step that a trigger bullet overlaps, so damage grows with overlap time
    /// and the bullet itself is not removed.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama"&&hitLimit>0)
        {
            hitLimit -= 0.5f;
            if (StageController.soundSwitch == 1)
            {   audioSource.PlayOneShot(sound1);  }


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
    /// Reached only through Invoke. Destroy(this.gameObject) resolves to the engine's
    /// Object.Destroy overload, not back to this method.
    /// </summary>
    void Destroy()
    {
        des = false;
        Destroy(this.gameObject);
        // Values run 0 to 29 and only 0 to 4 drop something: HP capsule 2 in 30, power capsule 2
        // in 30, and the GapMuteki prefab tagged capMuteki 1 in 30.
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
