/*
 * Handles the player ship's collisions. Enemy shots cost one hit point, ramming an enemy kills
 * outright, and capsules raise shot power or hit points, grant five seconds of invincibility, or
 * pay points when the stat is already maxed. Hit points live in the static hitLimit, seeded from
 * StageController.hitLimitM and mirrored after each change to a slider, a bar colour and a status
 * sprite. On death the score is merged into an eight-entry high-score table in PlayerPrefs, and
 * three seconds later the run is reset and the title scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class myShipCollision : MonoBehaviour
{
    public GameObject mojiPower;
    public GameObject mojiHp;
    public GameObject mojiFullPower;
    public GameObject mojiFullHP;
    public GameObject mojiMuteki;
    public GameObject moji100;
    public GameObject moji500;
    public Material myMaterial;
    public GameObject myshipCube;
    public Text gameOverT;
    public Text rankInT;

    public Image Yoyu;
    public Sprite yoyu1, yoyu2, yoyu3, yoyu4;

    public static int hitLimit; //残りタマ
    /// <summary>
    /// Set once the ship is destroyed; OnCollisionEnter then ignores every contact, so a dying ship
    /// takes no further hits or pickups.
    /// </summary>
    public static bool des;

    public Slider Slider;
    private Slider hpSlider;
    public GameObject SliderBar;
    private Image BarImage;
    private static bool tanmatuHiGet;
    public static bool rankin;
    
    public static int tanmatuRanking;
    private bool muteki;
    /// <summary>
    /// One RGB row per hitLimit value 0 to 10, read as bc[hitLimit, channel]: values 0 to 2 are
    /// red, and higher values move through lighter blues to pure blue at 10.
    /// </summary>
    float[,] bc = new float[,]{
                {1,0.1f,0.1f},{1,0.1f,0.1f},{1,0.1f,0.1f},
                {0.1f,0.7f,1},{0.1f,0.7f,1},
                {0.1f,0.5f,1},{0.1f,0.5f,1},{0.1f,0.5f,1},
                {0.1f,0.2f,1},{0.1f,0.2f,1},
                {0.1f,0.1f,1}};

    /// <summary>
    /// Eight stored high scores, slot i saved under PlayerPrefs key i+1; hiscore_check keeps them
    /// in descending order.
    /// </summary>
    private int[] score_num = new int[8];
    public AudioClip sound1, sound2, soundPW;
    AudioSource audioSource;
    
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        hitLimit = StageController.hitLimitM;
        //sliderの初期化
        hpSlider = Slider.GetComponent<Slider>();
        hpSlider.value = hitLimit;
        
        BarImage = SliderBar.GetComponent<Image>();
        BarImage.color = new Color(bc[hitLimit, 0], bc[hitLimit, 1], bc[hitLimit, 2], 1);
        
        des = false;

        // Stage-wide invincibility puts the ship on layer 12 for the whole stage, the same layer
        // the capMuteki pickup uses; layer 8 is the normal layer.
        muteki = StageController.muteki;
        if(muteki){
            gameObject.layer = 12;
        }else{
            gameObject.layer = 8;
        }
        myMaterial.DisableKeyword("_EMISSION");
        
        //ハイスコア配列の初期化
        score_num[0] = PlayerPrefs.GetInt("1", 0);
        score_num[1] = PlayerPrefs.GetInt("2", 0);
        score_num[2] = PlayerPrefs.GetInt("3", 0);
        score_num[3] = PlayerPrefs.GetInt("4", 0);
        score_num[4] = PlayerPrefs.GetInt("5", 0);
        score_num[5] = PlayerPrefs.GetInt("6", 0);
        score_num[6] = PlayerPrefs.GetInt("7", 0);
        score_num[7] = PlayerPrefs.GetInt("8", 0);

        tanmatuRanking = -1;
        tanmatuHiGet = false;
        rankin = false;
        gameOverT.enabled = false;
        rankInT.enabled = false;
        yoyuuUp();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter(Collision collision)
    {
        //破壊後はreturn
        if (des)
        {
            return;
        }
        //体当たりダメージ
        if (collision.gameObject.tag == "tamaE" && hitLimit > 0)
        {
            hitLimit-=1;//弾コリジョン１減らす
            hpSlider.value = hitLimit;//sliderに反映

            BarImage.color = new Color(bc[hitLimit, 0], bc[hitLimit, 1], bc[hitLimit, 2], 1);
            
            // A shot hit also drops shot power by one while it is above 1 and hitLimit is under 8,
            // so going from 8 to 7 costs a level but 10 to 9 does not.
            if (gameMain.myShotStyle > 1 && hitLimit < 8){
                gameMain.myShotStyle--;
            }

            yoyuuUp();
            if(StageController.soundSwitch==1){
                audioSource.PlayOneShot(sound1);
            }
            // Unity defers Destroy to the end of the frame, so retagging first keeps this bullet
            // from matching tamaE again before it is gone.
            collision.gameObject.tag = "destroyed";

            Destroy(collision.gameObject);

            //死亡してゲームオーバー
            if (hitLimit <= 0)
            {
                gameOverT.enabled = true;
                des = true;
                if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(sound2);
                }
                GetComponent<ParticleSystem>().Play();
                chkHsc();
                if(rankin){
                    rankInT.enabled = true;
                }
                myshipCube.SetActive(false);
                gameMain.myShotStyle = 0;//死んだらMyStyleを０にしておく
                // Calls this class's own parameterless Destroy method after three seconds, giving
                // the particles and game-over text time to show.
                Invoke("Destroy", 3);
            }
        } else if(collision.gameObject.tag == "enemy" && hitLimit > 0){
            //激突ダメージ
            Yoyu.sprite = yoyu4;


            // Ramming an enemy is fatal at any hit count, so hitLimit drops straight to 0 and the
            // bar takes row bc[0].
            gameOverT.enabled = true;
            gameMain.myShotStyle = StageController.myShotStyle;
            hitLimit = 0;
            hpSlider.value = hitLimit;
            BarImage.color = new Color(bc[hitLimit, 0], bc[hitLimit, 1], bc[hitLimit, 2], 1);
            collision.gameObject.tag = "destroyed";
            des = true;
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(sound2);
            }
            //破壊アニメ
            GetComponent<ParticleSystem>().Play();
            //Hisccoreのチェック
            chkHsc();
            if(rankin){
                rankInT.enabled = true;
            }
            gameMain.myShotStyle = 0;//死んだらMyStyleを０にしておく
            myshipCube.SetActive(false);
            Invoke("Destroy", 3);
        } else if(collision.gameObject.tag == "capPower")
        {
            // collision.gameObject stays usable below because Destroy takes effect only at frame
            // end, so the popup still spawns at the capsule's position.
            Destroy(collision.gameObject);
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(soundPW);
            }
            //連射上限
            if (gameMain.myShotStyle < 6)
            {
                gameMain.myShotStyle ++;
                Destroy(Instantiate(mojiPower, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);

            }
            else
            {
                // Once shot power is 6 or more, a power capsule turns into 100 points.
                gameMain.score = gameMain.score + 100;
                Destroy(Instantiate(moji100, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);

            }
        } else if (collision.gameObject.tag == "capHp")
        {
            Destroy(collision.gameObject);
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(soundPW);
            }
            //残機上限

            if (hitLimit < 10)
            {
                hitLimit += 1;

                
                yoyuuUp();
                hpSlider.value = hitLimit;
                BarImage.color = new Color(bc[hitLimit, 0], bc[hitLimit, 1], bc[hitLimit, 2], 1);


                Destroy(Instantiate(mojiHp, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);
            }
            else
            {
                gameMain.score = gameMain.score + 100;
                Destroy(Instantiate(moji100, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);

            }
        } else if (collision.gameObject.tag == "capPowerF")
        {
            Destroy(collision.gameObject);
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(soundPW);
            }
            //連射上限
            if (gameMain.myShotStyle < 6)
            {
                // Full capsules jump straight to the cap (shot power 6 here, hitLimit 10 below)
                // and pay 500 points when the stat is already there.
                gameMain.myShotStyle = 6;
                Destroy(Instantiate(mojiFullPower, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);
            }
            else
            {
                gameMain.score = gameMain.score + 500;
                Destroy(Instantiate(moji500, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);

            }
        }
        else if (collision.gameObject.tag == "capHpF")
        {
            Destroy(collision.gameObject);
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(soundPW);
            }
            //残機上限
            if (hitLimit < 10)
            {
                hitLimit = 10;

                yoyuuUp();
                hpSlider.value = hitLimit;
                BarImage.color = new Color(bc[hitLimit, 0], bc[hitLimit, 1], bc[hitLimit, 2], 1);

                Destroy(Instantiate(mojiFullHP, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);
            }
            else
            {
                gameMain.score = gameMain.score + 500;
                Destroy(Instantiate(moji500, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);

            }
        } else if (collision.gameObject.tag == "capMuteki")
        {

            Destroy(collision.gameObject);
            if(StageController.soundSwitch==1){
                    audioSource.PlayOneShot(soundPW);
            }
            Destroy(Instantiate(mojiMuteki, collision.gameObject.transform.position, Quaternion.Euler(0, 180, 0)), 1);



            myMaterial.EnableKeyword("_EMISSION");
            gameObject.layer = 12;//自機がvoid12 敵がvoid13を指定中
            // Restarting the timer lets a second pickup extend invincibility: pickups at 0 s and 3
            // s end it at 8 s.
            CancelInvoke("resetMuteki");
            Invoke("resetMuteki", 5);
        }
    }
    /// <summary>
    /// Picks the status sprite from hitLimit: 8 to 10 gives yoyu1, 3 to 7 yoyu2, 1 to 2 yoyu3, and
    /// 0 or less yoyu4.
    /// </summary>
    private void yoyuuUp(){
        if(hitLimit>7){
            Yoyu.sprite = yoyu1;
        }else if(hitLimit>2){
            Yoyu.sprite = yoyu2;
        }else if(hitLimit>0){
            Yoyu.sprite = yoyu3;
        }else{
            Yoyu.sprite = yoyu4;
        }
    }

//ハイスコアのチェック＆格納
    public void chkHsc()
    {
        if (hiscore_check())
        {
            PlayerPrefs.SetInt("1", score_num[0]);
            PlayerPrefs.SetInt("2", score_num[1]);
            PlayerPrefs.SetInt("3", score_num[2]);
            PlayerPrefs.SetInt("4", score_num[3]);
            PlayerPrefs.SetInt("5", score_num[4]);
            PlayerPrefs.SetInt("6", score_num[5]);
            PlayerPrefs.SetInt("7", score_num[6]);
            PlayerPrefs.SetInt("8", score_num[7]);
            PlayerPrefs.Save();
            rankin = true;
        }
    }
//ハイスコアのチェック＆格納
    public bool hiscore_check()
    {
        // Merges gameMain.score into the sorted table in one pass, with i walking the new table
        // and j the old one.
        int[] temp_num = new int[8];
        int j = 0;
        tanmatuHiGet = false;
        tanmatuRanking = -1;
        bool kiroku = false;

        for (int i = 0; i < 8; i++)
        {
            // The score must strictly beat an entry, so a tie leaves the older score ahead of it.
            if (score_num[j] < gameMain.score && !kiroku)
            {
                temp_num[i] = gameMain.score;
                kiroku = true;
                tanmatuRanking = i;
                // With j-- and the j++ below, j stays put, so later slots take the old entries one
                // place down and the last old entry falls off. For {500,300,100,...} and 350: slot
                // 0 keeps 500, slot 1 gets 350, slot 2 gets 300.
                j--;

                if (i == 0)
                {
                    tanmatuHiGet = true;
                }
            }
            else
            {
                temp_num[i] = score_num[j];
            }
            j++;
        }

        for (int i = 0; i < 8; i++)
        {
            score_num[i] = temp_num[i];
        }
        // True when the score entered the table; tanmatuHiGet is set only for first place.
        return kiroku;

    }


    void Destroy()
    {
        Destroy(gameObject);//自分自身を消滅させる
        // Resets the run's static values so the next game starts at stage 1, shot power 1, loop 0
        // and 10 hit points.
        StageController.stageNo = 1;//Ｔｉｔｌｅに飛ぶ前に自機ショットを元に戻す準備
        StageController.myShotStyle = 1;
        StageController.roopNo = 0;
        StageController.hitLimitM = 10;
        SceneManager.LoadScene("titleScene");
        
    }

    void resetMuteki()
    {
        // Emission and layer stay on when the stage itself grants invincibility, since muteki was
        // read from StageController in Start.
        if(!muteki){
            myMaterial.DisableKeyword("_EMISSION");
            gameObject.layer = 8;
        }
    }
}
