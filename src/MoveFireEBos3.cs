/*
 * Runs a boss that advances along -z while swaying and fires a nine-bullet fan plus paired big
 * bullets, with its health shown on a slider colored by tier. Start scales speed and health by
 * StageController.roopNo and shifts the HP bar and its label by -1000 in x. The collision and
 * trigger handlers lower hitLimit and refresh the bar. At zero they mark the boss destroyed and
 * schedule AfterDestroy, which loads the title scene or the ending scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoveFireEBos3 : MonoBehaviour
{
    
	//タマを生成するためにはプレハブを使う必要あり
	public GameObject tama005;
    public GameObject tamaBig;
    
    private int noOfBullet = 0; //弾の数
    private Vector3 Pos0;
    private Vector3 Pos1;
    private Vector3 Pos2;

    private float interval; //タマを撃つ間隔
    private float intervalDef;
    private GameObject BossBar;
    private GameObject BossBarT;
    private Slider bossSlider;
    private Image BarImage;
    private GameObject FillArea;

    private float Speed;
    private Vector3 ePos;
    private float hitLimit;
    private float hitLimitb;
    private int sv;
    private bool des;
    private int getScore;
    private float mainz;
    private float zWobble;

    // サンプルで使用する音源
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioClip sound3;
    AudioSource audioSource;

    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    /// <summary>
    /// Bar colors as RGB rows indexed by sv, the health tier from 0 to 10, where row 10 is full
    /// health.
    /// </summary>
    private float[,] bc = new float[,]{{1, 0.1f, 0.1f},{1, 0.1f, 0.1f},{1, 0.1f, 0.1f}  //0,1,2
            ,{0.1f, 0.7f, 1}, {0.1f, 0.7f, 1}  //3,4
            ,{0.1f, 0.5f, 1}, {0.1f, 0.5f, 1},{0.1f, 0.5f, 1} //5,6,7
            ,{0.1f, 0.2f, 1},{0.1f, 0.2f, 1} //8,9
            ,{0.1f, 0.1f, 1}};//10

    void Start()
    {
        // At roopNo 0 the boss moves 8 units/s and takes 500 hits; at roopNo 1 the values are 10
        // and 700.
        Speed = 8 + StageController.roopNo * 2;
        hitLimit = 500 + StageController.roopNo * 200;
        getScore = 5000;
        intervalDef = 0.7f;

        audioSource = GetComponent<AudioSource>();

        BossBar = GameObject.Find("BOSSHP");
        Vector3 p = BossBar.transform.position;
        p.x -= 1000;
        BossBar.transform.position = p;

        BossBarT = GameObject.Find("Txt_HPBOSS");
        p = BossBarT.transform.position;
        p.x -= 1000;
        BossBarT.transform.position = p;

        hitLimitb = hitLimit;
        bossSlider = BossBar.GetComponent<Slider>();
        // hitLimit still equals hitLimitb here, so sv starts at 10.
        sv = (int)((hitLimit/hitLimitb)*10);
        bossSlider.value = sv;
        FillArea = bossSlider.transform.GetChild(1).gameObject;
        BarImage = FillArea.transform.GetChild(0).gameObject.GetComponent<Image>();
        BarImage.color = new Color(bc[sv,0],bc[sv,1],bc[sv,2],1);
        
        des = false;
        interval = 0;
        mainz = transform.position.z;
    }
    
    void Update()
    {
        // Below 200 health the fire interval drops from 0.7 to 0.3 seconds and never goes back.
        if (hitLimit < 200) { intervalDef = 0.3f; }

        ePos = transform.position;

        // Once destroyed, the boss loses 2% of its speed and sinks 0.1 every frame instead of
        // holding height 40.
        if(des){
            Speed *= 0.98f;
            ePos.y -= 0.1f;
        }else{
            ePos.y = 40;
        }
        // mainz carries the boss forward until it passes -440. The sway is added on top of it, so
        // x stays within ±4 and z within mainz ±6.
        if(mainz > -440){mainz -= Speed * Time.deltaTime;}
        
        ePos.x = Mathf.Sin(Time.time * 3f) * 4;
        zWobble = Mathf.Cos(Time.time * 4f);
        ePos.z = mainz + zWobble * 6;

        transform.position = ePos;

        Pos1 = transform.position;
        Pos1.x -= 11;
        Pos1.z -= 13;

        Pos2 = transform.position;
        Pos2.x += 11;
        Pos2.z -= 13;
        
        Pos0 = transform.position;
        Pos0.x -= 8;
        Pos0.z -= 13;

        interval += Time.deltaTime;

        // Fires only when the left muzzle is past z -410, neither ship is destroyed and the
        // interval has elapsed.
        if(Pos1.z < -410 && myShipCollision.des == false && des == false
            && intervalDef < interval){
            // Fan of nine bullets with deg 340 to 380 in steps of 5. Pos0.x grows by 2*i after
            // each bullet, so the x offsets are 0, 0, 2, 6, 12 and so on up to 56.
            int deg = 340;
            for(int i=0;i<9;i++){
                GameObject tama005Instance = Instantiate(tama005, Pos0, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                // This is set before the bullet's Start runs, and TamaE005round.Start then adds
                // roopNo*2 again.
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = (18 + StageController.roopNo * 2);
                tama005Instance.tag = "tamaE";
                Pos0.x += 2 * i; deg += 5;
            }

            // Big bullets fire only on volleys that fall while the z-sway cosine is positive.
            if(zWobble > 0){
                GameObject tBigInstance = Instantiate(tamaBig, Pos1, Quaternion.identity);
                tBigInstance.tag = "tamaE";
                GameObject tBigInstance2 = Instantiate(tamaBig, Pos2, Quaternion.identity);
                tBigInstance2.tag = "tamaE";
                if(StageController.soundSwitch == 1){
                    audioSource.PlayOneShot(sound3);
                }
            }

            interval = 0;
        }

    }

    /// <summary>
    /// A player bullet removes one point of hitLimit. Touching the player ship zeroes it at once
    /// but never sets gameMain.stageClearTsw.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        //自分の弾との当たりを判定
        if(collision.gameObject.tag == "tama" && hitLimit > 0){
            hitLimit--;
            if(StageController.soundSwitch == 1){
                audioSource.PlayOneShot(sound1);
            }
            // The tier is health as a fraction of the start value times 10, truncated, so 499/500
            // gives 9.98 and sv becomes 9. Results between -1 and 0 truncate to 0, which keeps sv
            // inside the table.
            sv = (int)((hitLimit/hitLimitb)*10);
            bossSlider.value = sv;
            BarImage.color = new Color(bc[sv,0],bc[sv,1],bc[sv,2],1);

            // Destroy only takes effect at the end of the frame, so the retag stops later checks
            // in this frame from matching "tama".
            collision.gameObject.tag = "destroyed";
            Destroy(collision.gameObject);

            if(hitLimit <= 0 && des == false)
            {
                des = true;
                if(StageController.soundSwitch == 1){
                    audioSource.PlayOneShot(sound2);
                }
                ParticleSystem ps = GetComponent<ParticleSystem>();
                ps.Play();
                if(myShipCollision.des == false){gameMain.stageClearTsw = true;}
                
                // Integer arguments select Unity's int overload, so the tilt is a whole number
                // from -45 to 44.
                float r = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0, 0, r);
                
                Invoke( "AfterDestroy" , 3 );
            }
        }else if(collision.gameObject.tag == "myship" && des == false){

            hitLimit = 0;
            des = true;
            
            if(StageController.soundSwitch == 1){
                audioSource.PlayOneShot(sound2);
            }
            ParticleSystem ps = GetComponent<ParticleSystem>();
            ps.Play();
            Invoke( "AfterDestroy" , 3 );
        }
    }

    /// <summary>
    /// Runs on every physics step while a player bullet overlaps as a trigger. Each step removes
    /// 0.4 without destroying the bullet, and the death delay here is 5 seconds.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if(collision.gameObject.tag == "tama" && hitLimit > 0){
            hitLimit -= 0.4f;
            sv = (int)((hitLimit/hitLimitb)*10);
            bossSlider.value = sv;
            BarImage.color = new Color(bc[sv,0],bc[sv,1],bc[sv,2],1);
            
            if(StageController.soundSwitch == 1){
                audioSource.PlayOneShot(sound1);
            }

            if(hitLimit <= 0 && des == false)
            {
                des = true;
                if(StageController.soundSwitch == 1){
                    audioSource.PlayOneShot(sound2);
                }
                ParticleSystem ps = GetComponent<ParticleSystem>();
                ps.Play();
                if(myShipCollision.des == false){gameMain.stageClearTsw = true;}
                
                float r = Random.Range(-45, 45);
                transform.rotation = Quaternion.Euler(0, 0, r);
                
                Invoke( "AfterDestroy" , 5 );
            }
        }
    }

    /// <summary>
    /// Because Destroy is deferred, the rest of this method still runs. It copies score and player
    /// life into StageController before any scene loads.
    /// </summary>
    void AfterDestroy()
    {
        Destroy(this.gameObject);
        gameMain.stageClearTsw = false;
        StageController.stageNo = 1;
        StageController.score = gameMain.score;
        StageController.hitLimitM = myShipCollision.hitLimit;

        // A destroyed player goes to the title without the 5000 bonus. Otherwise the bonus is
        // added, both bars are shifted back, roopNo rises by one and the ending scene loads.
        if(myShipCollision.des == true){
            SceneManager.LoadScene("titleScene");
        }else{
            gameMain.score += getScore;
            StageController.score = gameMain.score;

            Vector3 p = BossBar.transform.position;
            p.x += 1000;
            BossBar.transform.position = p;
            p = BossBarT.transform.position;
            p.x += 1000;
            BossBarT.transform.position = p;

            StageController.roopNo += 1;
            StageController.myShotStyle = gameMain.myShotStyle;
            SceneManager.LoadScene("endingScene");
        }
    }
}
