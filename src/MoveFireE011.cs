/*
 * Drives a slow enemy craft with many hit points that moves toward negative z while spinning about
 * its x axis, and that spawns no shots. Update moves and spins it and records Pos. The physics
 * callbacks subtract from hitLimit and, when it reaches zero, set des, play effects, add 500
 * points and schedule the parameterless Destroy one second later. Update keeps running during that
 * delay, so the wreck slows, sinks and keeps spinning. Destroy removes the object and sometimes
 * drops a pickup at Pos.
 */
using UnityEngine;

public class MoveFireE011 : MonoBehaviour
{
    float xlimit1 = gameMain.xlimit1;
    float xlimit2 = gameMain.xlimit2;
    float zlimit1 = gameMain.zlimit1;
    float zlimit2 = gameMain.zlimit2;
    // Start is called before the first frame update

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
    private float rotspeed;
    // 効果音用のAudioSource
    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;
    void Start()
    {
        Speed = 5;
        noOfBullet = 0;
        // Hit points grow with roopNo: 100 at roopNo 0 and 140 at roopNo 2. At 0.4 per trigger
        // step, 100 points last 250 steps.
        hitLimit = 100 + StageController.roopNo * 20;
        getScore = 500;
        intervalDef = 0f;
        audioSource = GetComponent<AudioSource>();
        des = false;
        interval = 0;
        // Sets the degrees turned per frame about x; the value is negative and grows with roopNo,
        // giving -1 at roopNo 0 and -3 at roopNo 2.
        rotspeed = -(StageController.roopNo + 1f);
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
        // Rotate applies these Euler degrees every frame, so the spin rate depends on frame rate.
        // The spin continues after death, on top of the tilt set then.
        this.transform.Rotate(new Vector3(rotspeed, 0, 0));
        this.transform.position = ePos;
        // Refreshed every frame because Destroy spawns its pickup at Pos after the object is gone.
        Pos = this.transform.position;

        // Passing zlimit2 marks the object for removal at the end of the frame.
        if (ePos.z < zlimit2)//自機通過後に消す
        {
            Destroy(this.gameObject);
        }

    }

    // 接触した瞬間に実行
    void OnCollisionEnter(Collision collision)
    {
        // Only a live craft takes hits; each collision costs 1 point and removes the other object.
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
                if (!myShipCollision.des) { gameMain.score = gameMain.score + getScore; }
                // A whole-degree tilt from -45 to 44 marks the wreck.
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                // Invokes this component's own Destroy method by name, not Object.Destroy.
                Invoke("Destroy", 1.0f);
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
            Invoke("Destroy", 1.0f);
        }

    }

    //トリガー接触中
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // Costs 0.4 points for each physics step of overlap, rather than 1 per contact.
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
