/*
 * Drives a stage boss that advances toward negative z until z -440, sways sideways on a sine wave,
 * and fires fans of shots from two muzzles. A UI slider found by name shows its remaining hit
 * points in eleven steps. Start shifts the bar and its label by 1000 along x and sets the first
 * colour, and every hit recomputes the step sv and repaints the bar. At zero hit points the boss
 * sets des and, if the player ship is not marked destroyed, gameMain.stageClearTsw, then invokes
 * AfterDestroy after a delay. AfterDestroy either loads the title scene, or adds the score, shifts
 * the bar back, stores state in StageController statics and loads the game scene for stage 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoveFireEBos2 : MonoBehaviour
{
    float xlimit1 = gameMain.xlimit1;
    float xlimit2 = gameMain.xlimit2;
    float zlimit1 = gameMain.zlimit1;
    float zlimit2 = gameMain.zlimit2;

    public GameObject tama005;
    private int noOfBullet;
    private Vector3 Pos1;
    private Vector3 Pos2;
    private float interval;
    private float intervalDef;
    GameObject BossBar;
    GameObject BossBarT;
    Slider bossSlider;
    Image BarImage;
    GameObject FillArea;

    private float Speed;
    private Vector3 ePos;
    private float hitLimit;
    private float hitLimitb;
    private int sv;
    private bool des;
    private int getScore;
    // 効果音用のAudioSource
    public AudioClip sound1;
    public AudioClip sound2;
    AudioSource audioSource;
    //残りHPに応じたバーの色（11段階）
    float[,] bc = new float[,]
    {
        {1.0f, 0.1f, 0.1f},     //0
        {1.0f, 0.1f, 0.1f},     //1
        {1.0f, 0.1f, 0.1f},     //2
        {0.1f, 0.7f, 1.0f},     //3
        {0.1f, 0.7f, 1.0f},     //4
        {0.1f, 0.5f, 1.0f},     //5
        {0.1f, 0.5f, 1.0f},     //6
        {0.1f, 0.5f, 1.0f},     //7
        {0.1f, 0.2f, 1.0f},     //8
        {0.1f, 0.2f, 1.0f},     //9
        {0.1f, 0.1f, 1.0f}      //10
    };
    void Start()
    {
        // Speed and hit points grow with roopNo; at roopNo 1, Speed is 10 and hit points are 400.
        Speed = 8 + StageController.roopNo * 2;
        hitLimit = 300 + StageController.roopNo * 100;
        getScore = 4000;
        intervalDef = 0.6f;
        audioSource = GetComponent<AudioSource>();
        //ボスバー
        BossBar = GameObject.Find("BOSSHP");
        Vector3 mypos;
        mypos = BossBar.transform.position;
        // Shifts the bar 1000 toward -x; AfterDestroy shifts it back by the same amount, so the
        // two moves must stay paired.
        mypos.x = mypos.x - 1000;
        BossBar.transform.position = mypos;
        BossBarT = GameObject.Find("Txt_HPBOSS");
        mypos = BossBarT.transform.position;
        mypos.x = mypos.x - 1000;
        BossBarT.transform.position = mypos;
        // hitLimitb keeps the starting hit points as the denominator for the bar step.
        hitLimitb = hitLimit;
        bossSlider = BossBar.GetComponent<Slider>();
        // sv is the truncated value of 10 × remaining / starting hit points, so full health gives
        // 10 and 149 of 300 gives 4.96, which becomes 4. sv indexes both the slider value and a
        // row of bc, so it must stay within 0 to 10.
        sv = (int)((hitLimit / hitLimitb) * 10);
        bossSlider.value = sv;
        // Reaches the bar's Image as the first child of the slider's second child, so this code
        // depends on the slider's child order.
        FillArea = bossSlider.transform.GetChild(1).gameObject;
        BarImage = FillArea.transform.GetChild(0).gameObject.GetComponent<Image>();
        BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1);
        des = false;
        interval = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ePos = this.transform.position;

        if (des)
        {
            Speed = Speed * 0.98f;
            // A dying boss sinks by 0.1 per frame while it keeps swaying.
            ePos.y = ePos.y - 0.1f;
        }
        else { ePos.y = 40; }
        // x is assigned, not added to, so it swings between -4 and 4 with a period of about 2.1
        // seconds, whatever Speed is.
        ePos.x = Mathf.Sin(Time.time * 3) * 4;
        // Once z reaches -440 the boss stops advancing and only sways.
        if (ePos.z > -440)
        {
            ePos.z = ePos.z - Speed * Time.deltaTime;
        }
        this.transform.position = ePos;

        Pos1 = this.transform.position;
        // The two muzzles sit 9 units to each side and 13 units ahead along -z.
        Pos1.x = Pos1.x - 9f;
        Pos1.z = Pos1.z - 13;
        Pos2 = this.transform.position;
        Pos2.x = Pos2.x + 9f;
        Pos2.z = Pos2.z - 13;

        interval = interval + Time.deltaTime;
        // Firing starts when the left muzzle is below z -410, which puts the boss itself below z
        // -397. No volley count limits firing here, only the 0.6-second interval.
        if (Pos1.z < -410 && !myShipCollision.des && !des && interval > intervalDef)
        {
            // Each muzzle fires nine shots with deg values 280, 300 and so on up to 440, making 18
            // shots per volley, each with bulltmSpeed 17 + 2 × roopNo.
            float deg = 280;
            for (int i = 0; i < 9; i++)
            {
                GameObject tama005Instance = Instantiate(tama005, Pos1, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = 17 + StageController.roopNo * 2;
                tama005Instance.tag = "tamaE";
                tama005Instance = Instantiate(tama005, Pos2, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = 17 + StageController.roopNo * 2;
                tama005Instance.tag = "tamaE";
                deg = deg + 20;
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
            // hitLimit can fall just below zero, where sv truncates to 0.
            sv = (int)((hitLimit / hitLimitb) * 10);
            bossSlider.value = sv;
            BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1);
            collision.gameObject.tag = "destroyed";
            Destroy(collision.gameObject);
            // The !des check lets the death handling run only once.
            if (hitLimit <= 0 && !des)
            {
                des = true;
                if (StageController.soundSwitch == 1)
                {
                    //接触の瞬間に爆発音を鳴らす
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();
                // No points are added here; AfterDestroy adds them later, and only if the player
                // ship is still not marked destroyed then.
                if (!myShipCollision.des) { gameMain.stageClearTsw = true; }
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                // A collision kill waits 3 seconds before AfterDestroy; a trigger kill waits 5
                // seconds.
                Invoke("AfterDestroy", 3.0f);
            }

        }
        else if (collision.gameObject.tag == "myship" && !des)
        {
            // Ramming ends the boss without setting the stage-clear flag.
            hitLimit = 0;
            des = true;
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound2);
            }
            GetComponent<ParticleSystem>().Play();
            Invoke("AfterDestroy", 3.0f);
        }

    }

    //トリガー接触中
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama" && hitLimit > 0)
        {
            // Costs 0.4 points per physics step of overlap and repaints the bar on every step.
            hitLimit = hitLimit - 0.4f;
            sv = (int)((hitLimit / hitLimitb) * 10);
            bossSlider.value = sv;
            BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1);
            if (StageController.soundSwitch == 1)
            {
                //接触の瞬間に爆発音を鳴らす
                audioSource.PlayOneShot(sound1);
            }
            if (hitLimit <= 0 && !des)
            {
                des = true;
                //本体オブジェクト以外は詳しく調べないので、destroyedタグが付いている必要は無い。
                if (StageController.soundSwitch == 1)
                {
                    //接触の瞬間に爆発音を鳴らす
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();
                if (!myShipCollision.des) { gameMain.stageClearTsw = true; }
                float z = Random.Range(-45, 45);
                this.transform.rotation = Quaternion.Euler(0f, 0f, z);
                Invoke("AfterDestroy", 5.0f);
            }
        }
    }

    //消去する
    void AfterDestroy()
    {
        //消去する
        Destroy(this.gameObject);
        // Clears the stage-clear flag that was set at death.
        gameMain.stageClearTsw = false;

        // myShipCollision.des is read only now, so if the player ship is hit during the delay, the
        // title scene loads even though the boss was killed.
        if (myShipCollision.des)
        {
            //自機被弾に付き、タイトル画面に切り替える
            SceneManager.LoadScene("titleScene");
        }
        else
        {
            gameMain.score = gameMain.score + getScore;

            //ボスバーを非表示。
            Vector3 mvec;
            mvec = BossBar.transform.position;
            mvec.x = mvec.x + 1000;
            BossBar.transform.position = mvec;
            mvec = BossBarT.transform.position;
            mvec.x = mvec.x + 1000;
            BossBarT.transform.position = mvec;

            // Static fields keep their values through LoadScene, so these carry the stage number,
            // score, the player's hit points and shot style into the reloaded gameScene.
            StageController.stageNo = 3;
            StageController.score = gameMain.score;
            StageController.hitLimitM = myShipCollision.hitLimit;
            StageController.myShotStyle = gameMain.myShotStyle;
            SceneManager.LoadScene("gameScene");
        }
    }

}
