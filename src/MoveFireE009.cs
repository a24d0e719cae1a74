/*
 * Drives an enemy craft that flies straight toward negative z at a fixed height, fires rapid pairs
 * of two different bullet prefabs after passing z -410, and loses hits to player shots. Update
 * moves the craft, removes it past zlimit2 and fires. When either hit handler brings hitLimit to
 * zero, it sets des, adds score and schedules Destroy by name one second later. While des is true,
 * Update sinks and slows the wreck and firing stops. Destroy removes the object and, one time in
 * four, leaves one of three pickup kinds.
 */
using UnityEngine;

public class MoveFireE009 : MonoBehaviour
{

   

    public GameObject tama009s;
    public GameObject tama009c;

    AudioSource audioSource;
    /// <summary>
    /// Counts volleys left; each volley spends one and spawns two bullets. With roopNo 0 this is
    /// 12.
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
    /// 30 lasts 30 bullet collisions or about 75 physics steps of trigger overlap at 0.4 each.
    /// </summary>
    float hitLimit;
    bool des;
    int getScore;
    public AudioClip sound1;
    public AudioClip sound2;

    /// <summary>
    /// Copied from gameMain's static bounds when the component is created; only zlimit2 is read
    /// here.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    void Start()
    {
        Speed = 12.0f;
        noOfBullet = 12 + StageController.roopNo * 2;
        hitLimit = 30;
        getScore = 100;
        // Each volley needs more than 0.1 s since the last one, so with roopNo 0 the 12 volleys
        // take at least 1.2 seconds.
        intervalDef = 0.1f;

        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0.0f;

    }
    void Update()
    {

        ePos = transform.position;
        if (des)
        {
            // Per frame while dying, speed falls by 2% and the craft drops 0.2.
            Speed = Speed * 0.98f;
            ePos.y -= 0.2f;

        }
        else
        {
            ePos.y = 40.0f;
        }
        ePos.z -= Speed * Time.deltaTime;
        transform.position = ePos;
        if (ePos.z < zlimit2)
        {
            // Culling past zlimit2 skips the pickup roll in this class's own Destroy method.
            Destroy(this.gameObject);
        }

        Pos = transform.position;

        interval += Time.deltaTime;
        // Firing needs the craft past z -410, volleys left, both ships alive and the interval
        // elapsed.
        if (Pos.z < -410.0f &&
              noOfBullet > 0 &&
           myShipCollision.des == false &&
              des == false
            && interval > intervalDef)
        {

            // tama009s spawns 3 to the left and tama009c 3 to the right: with Pos.x 0 they appear
            // at -3 and +3.
            Pos.x -= 3.0f;
            noOfBullet--;
            GameObject tama009sInstance = Instantiate(tama009s, Pos, Quaternion.identity);
            tama009sInstance.tag = "tamaE";
            Pos.x += 6.0f;
            GameObject tama009cInstance = Instantiate(tama009c, Pos, Quaternion.identity);
            tama009cInstance.tag = "tamaE";

            interval = 0.0f;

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
                // Retagged first so a tag check later in the same frame no longer sees it as tama.
                collision.gameObject.tag = "destroyed";
                Destroy(collision.gameObject);
                // At zero, later hits fail the hitLimit > 0 check. Score is added only while the
                // player ship is alive.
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
                    // The int overload yields whole degrees from -45 to 44.
                    float z = Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    Invoke("Destroy", 1.0f);
                }
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming the player ship ends this craft at once and awards no score.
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
                // Trigger overlap is reported each physics step, so damage accrues at 0.4 per step
                // and the bullet stays.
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
                    float z = Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    Invoke("Destroy", 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Runs 1 second after death. Pos is re-read every frame and no volley shifts it while dying,
    /// so the drop lands where the enemy is.
    /// </summary>
    void Destroy()
    {
        des = false;
        Destroy(this.gameObject);

        // Values 0 to 19. 0 and 1 give CapHp, 2 and 3 give CapPower, and 4 gives CapHpF tagged
        // capHpF, each 1 in 20. 5 and above give nothing.
        int rand = Random.Range(0, 20);
        if (rand >= 5)
        {
            return;
        }
        switch (rand)
        {
            case 0:
                GameObject cap0 = Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90));
                cap0.tag = "capHp";
                break;
            case 1:

                GameObject cap1 = Instantiate(CapHp, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90));
                cap1.tag = "capHp";
                break;
            case 2:

                GameObject cap2 = Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90));
                cap2.tag = "capPower";
                break;
            case 3:

                GameObject cap3 = Instantiate(CapPower, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90));
                cap3.tag = "capPower";
                break;
            default:
                GameObject cap4 = Instantiate(CapHpF, Pos, Quaternion.Euler(0, Random.Range(-30, 30), 90));
                cap4.tag = "capHpF";
                break;
        }
    }
}
