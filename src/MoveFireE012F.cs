/*
 * Drives an enemy craft that flies toward negative z at up to 22 units per second and fires
 * three-shot spreads once its z is below zlimit1, for a limited number of volleys. Update moves
 * it, removes it once it is past zlimit2, and fires. The physics callbacks wear down hitLimit and,
 * at zero, set des, play effects, add 180 points and schedule the parameterless Destroy. During
 * that delay the wreck slows and sinks; Destroy then removes it and may drop one of five pickups
 * at Pos.
 */
using UnityEngine;

public class MoveFireE012F : MonoBehaviour
{
    float xlimit1 = gameMain.xlimit1;
    float xlimit2 = gameMain.xlimit2;
    float zlimit1 = gameMain.zlimit1;
    float zlimit2 = gameMain.zlimit2;
    // Start is called before the first frame update
    public GameObject tama002;
    private int noOfBullet;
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
    // 効果音用のAudioSource
    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;
    void Start()
    {
        Speed = 22;
        // Gives 12 volleys at roopNo 0, which is 36 shots, and 14 volleys at roopNo 1.
        noOfBullet = 12 + StageController.roopNo * 2;
        // 30 points last for 30 collision hits, or for 75 physics steps of trigger overlap at 0.4
        // each.
        hitLimit = 30;
        getScore = 180;
        intervalDef = 0.3f;
        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;

        // A wreck loses 2% of its speed and 0.2 of height per frame; a live craft is held at y 40.
        if (des)
        {
            Speed = Speed * 0.98f;
            ePos.y = ePos.y - 0.2f;
        }
        else { ePos.y = 40; }
        ePos.z = ePos.z - Speed * Time.deltaTime;
        this.transform.position = ePos;

        // Removal is deferred to the end of the frame, so the firing block below still runs on
        // this frame.
        if (ePos.z < zlimit2)//自機通過後に消す
        {
            Destroy(this.gameObject);
        }


        //弾を撃つ
        Pos = this.transform.position;
        interval = interval + Time.deltaTime;
        // Fires only below zlimit1, with volleys left, with neither ship marked destroyed, and
        // more than 0.3 seconds after the last volley.
        if (Pos.z < zlimit1 && noOfBullet > 0 && !myShipCollision.des && !des && interval > intervalDef)
        {
            // The shots go at x - 8, x and x + 8; Update rereads Pos on the next frame.
            Pos.x = Pos.x - 8;
            noOfBullet--;
            for (int i = 0; i < 3; i++)
            {
                GameObject tama002Instance = Instantiate(tama002, Pos, Quaternion.identity);
                tama002Instance.tag = "tamaE";
                Pos.x = Pos.x + 8;
            }
            interval = 0;
        }
    }

    // 接触した瞬間に実行
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            hitLimit = hitLimit - 1;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound1);
            }
            // The retag is immediate while Destroy is deferred, so later checks in the same frame
            // no longer see "tama".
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
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                // A collision kill waits 2 seconds before Destroy runs; a trigger kill waits 1
                // second.
                Invoke("Destroy", 2.0f);
            }

        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming kills the craft outright and adds no score.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound2);
            }
            GetComponent<ParticleSystem>().Play();
            Invoke("Destroy", 2.0f);
        }

    }

    //トリガー接触中
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // Costs 0.4 points per physics step of overlap.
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

        int v = Random.Range(0, 30);
        // v runs from 0 to 29, so each of the five pickups drops with 1 chance in 30, and nothing
        // drops 25 times in 30.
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
