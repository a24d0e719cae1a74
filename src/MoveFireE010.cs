/*
 * Drives one enemy craft that moves toward negative z at a randomized speed while weaving
 * sideways, fires paired shots while in range, and takes damage from objects tagged "tama". Update
 * moves it and fires each frame. The two physics callbacks lower hitLimit and, once it reaches
 * zero, set des, play effects, add to the score and use Invoke to call the parameterless Destroy
 * method one second later. Update keeps running during that delay with des set, so the wreck slows
 * and sinks instead of flying level. Destroy then removes the object and may drop one pickup at
 * Pos.
 */
using UnityEngine;

public class MoveFireE010 : MonoBehaviour
{
    /// <summary>
    /// Field initializers copy gameMain's static bounds once, when the component is constructed, so
    /// later changes to gameMain are not seen here.
    /// </summary>
    float xlimit1 = gameMain.xlimit1;
    float xlimit2 = gameMain.xlimit2;
    float zlimit1 = gameMain.zlimit1;
    float zlimit2 = gameMain.zlimit2;
    // Start is called before the first frame update

    public GameObject tama002;
    private int noOfBullet;
    /// <summary>
    /// Holds the position last read in Update; Destroy spawns its pickup here after the object
    /// itself is gone.
    /// </summary>
    private Vector3 Pos;
    private float interval;
    private float intervalDef;
    public GameObject CapPower;
    public GameObject CapHp;
    public GameObject CapPowerF;
    public GameObject CapHpF;
    public GameObject GapMuteki;

    private float Speed;
    private Vector3 ePos;
    private float hitLimit;
    private bool des;//破壊フラグ
    private int getScore;
    /// <summary>
    /// turnZ is the number of seconds between sideways flips and turnZc is the timer counting
    /// toward it; moveR is the current sign, +1 or -1.
    /// </summary>
    private float turnZ;
    private float turnZc;
    private int moveR;
    // 効果音用のAudioSource
    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;
    void Start()
    {
        Speed = 15;
        // Counts volleys, not shots, and grows with roopNo: 5 volleys at roopNo 0 and 7 at roopNo
        // 1, each of two shots.
        noOfBullet = 5 + StageController.roopNo * 2;
        hitLimit = 5;
        getScore = 50;
        intervalDef = 1.5f;
        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0;

        // With float arguments, Random.Range gives any value from 0.5 to 3 seconds.
        turnZ = Random.Range(0.5f, 3);
        turnZc = 0;
        moveR = 1;
        // The starting direction comes from the parity of the first decimal digit. For example,
        // turnZ 1.23 gives 12, which is even, so moveR becomes -1; 1.37 gives 13, which is odd, so
        // moveR stays 1.
        if ((int)(turnZ * 10) % 2 == 0) { moveR = -1; }

        // Scales the base speed of 15 to somewhere between 9 and 15.
        Speed = Speed * Random.Range(0.6f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;

        // After death the speed decays by 2% and the height drops by 0.2 per frame, so both depend
        // on frame rate; a live craft is held at y 40.
        if (des)
        {
            Speed = Speed * 0.98f;
            ePos.y = ePos.y - 0.2f;
        }
        else { ePos.y = 40; }
        ePos.z = ePos.z - Speed * Time.deltaTime;

        turnZc = turnZc + Time.deltaTime;
        if (turnZc > turnZ)
        {
            moveR = moveR * -1;
            turnZc = 0;
        }
        // Sideways speed is a fifth of forward speed, for example 3 units per second at Speed 15,
        // and its sign reverses every turnZ seconds.
        ePos.x = ePos.x + (Speed / 5) * Time.deltaTime * moveR;

        this.transform.position = ePos;

        // Destroying a GameObject is deferred to the end of the frame, so the firing block below
        // still runs this frame.
        if (ePos.z < zlimit2)//自機通過後に消す
        {
            Destroy(this.gameObject);
        }


        //弾を撃つ
        Pos = this.transform.position;
        interval = interval + Time.deltaTime;
        // Fires only while z lies between zlimit1 and -480, volleys remain, neither this craft nor
        // the player ship is marked destroyed, and more than 1.5 seconds have passed since the
        // last volley.
        if (Pos.z < zlimit1 && Pos.z > -480 &&
            noOfBullet > 0 && !myShipCollision.des && !des &&
            interval > intervalDef)
        {
            noOfBullet--;
            // The two shots go side by side at x - 1 and x + 1.
            Pos.x--;
            GameObject tama002Instance = Instantiate(tama002, Pos, Quaternion.identity);
            tama002Instance.tag = "tamaE";
            Pos.x = Pos.x + 2;
            tama002Instance = Instantiate(tama002, Pos, Quaternion.identity);
            tama002Instance.tag = "tamaE";
            interval = 0;
        }
    }

    // 接触した瞬間に実行
    void OnCollisionEnter(Collision collision)
    {
        // The hitLimit > 0 check stops a dead craft from taking further hits or scoring twice.
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            hitLimit = hitLimit - 1;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound1);
            }
            // The retag applies at once, while Destroy waits until the end of the frame, so any
            // tag check later in the same frame no longer sees "tama".
            collision.gameObject.tag = "destroyed";
            Destroy(collision.gameObject);
            if (hitLimit <= 0)
            {
                des = true;
                if (StageController.soundSwitch == 1)
                {
                    //接触の瞬間に爆発音を鳴らす
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();
                // Points are added only while the player ship is not marked destroyed.
                if (!myShipCollision.des) { gameMain.score = gameMain.score + getScore; }
                // This is the integer overload, so the tilt is a whole number of degrees from -45
                // to 44.
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                // Calls this component's own parameterless Destroy by name after one second, which
                // leaves time for the sinking and the particles.
                Invoke("Destroy", 1.0f);
            }

        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming zeroes hitLimit, so later shots fail the hitLimit > 0 checks; ramming gives
            // no score.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound2);
            }
            GetComponent<ParticleSystem>().Play();
            Invoke("Destroy", 1.0f);
        }
    }

    //トリガー接触中
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // Runs on every physics step of overlap, so 5 hit points last 13 steps at 0.4 each.
            hitLimit = hitLimit - 0.4f;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound1);
            }
            if (hitLimit <= 0)
            {
                des = true;
                //本体オブジェクト以外は詳しく調べないので、destroyedタグが付いている必要は無い。
                if (StageController.soundSwitch == 1)
                {
                    //接触の瞬間に爆発音を鳴らす
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();
                if (!myShipCollision.des) { gameMain.score = gameMain.score + getScore; }
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                Invoke("Destroy", 1.0f);
            }
        }
    }

    //消去する
    void Destroy()
    {
        des = false;
        Destroy(this.gameObject);

        //ボム

        int v = Random.Range(0, 16);
        // v runs from 0 to 15, and values 0 to 4 each pick one pickup. Each kind therefore drops
        // with 1 chance in 16, and nothing drops 11 times in 16.
        if (v < 5)
        {
            switch (v)
            {
                case 0:
                    GameObject capHp = Instantiate(CapHp, Pos, Quaternion.Euler(0f, Random.Range(-30, 30), 90f));
                    capHp.tag = "capHp";
                    break;
                case 1:
                    GameObject cappower = Instantiate(CapPower, Pos, Quaternion.Euler(0f, Random.Range(-30, 30), 90f));
                    cappower.tag = "capPower";
                    break;
                case 2:
                    GameObject capHpf = Instantiate(CapHpF, Pos, Quaternion.Euler(0f, Random.Range(-30, 30), 90f));
                    capHpf.tag = "capHpF";
                    break;
                case 3:
                    GameObject cappowerf = Instantiate(CapPowerF, Pos, Quaternion.Euler(0f, Random.Range(-30, 30), 90f));
                    cappowerf.tag = "capPowerF";
                    break;
                case 4:
                    GameObject capMuteki = Instantiate(GapMuteki, Pos, Quaternion.Euler(0f, Random.Range(-30, 30), 90f));
                    capMuteki.tag = "capMuteki";
                    break;
            }
        }
    }
}
