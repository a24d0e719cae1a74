/*
 * Controls the first boss. It advances toward negative z until z -450, then holds there, sways
 * around world x 0, and fires two seven-bullet fans from muzzles 6 units to either side. Its
 * health is shown on the BOSSHP slider. Start shifts the bar and its label by 1000 in x and sets
 * health from roopNo. Each hit lowers hitLimit and refreshes the bar; at zero the handler sets des
 * and gameMain.stageClearTsw and schedules AfterDestroy. AfterDestroy loads titleScene if the
 * player ship is destroyed. Otherwise it banks the 3000 score, restores the bar and writes the
 * carried-over state into StageController before reloading gameScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoveFireEBos1 : MonoBehaviour
{

    public GameObject tama005;
    int noOfBullet;
    Vector3 Pos1,Pos2;
    float interval;
    float intervalDef;
    GameObject BossBar;
    GameObject BossBarT;
    Slider bossSlider;
    Image BarImage;
    GameObject FillArea;
    AudioSource audioSource;
    public AudioClip sound1;
    public AudioClip sound2;
    float Speed;
    Vector3 ePos;
    float hitLimit;
    /// <summary>
    /// Starting health, kept as the denominator for the bar ratio.
    /// </summary>
    float hitLimitb;
    /// <summary>
    /// Slider value and row into bc, from 10 at full health down to 0.
    /// </summary>
    int sv;
    bool des;
    int getScore;

    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;

    /// <summary>
    /// Bar colour by sv: rows 0 to 2 are red, and higher rows shift toward blue. Row 10 is full
    /// health, so the table needs 11 rows.
    /// </summary>
    float[,] bc = {
            { 1, 0.1f, 0.1f }, { 1, 0.1f, 0.1f }, { 1, 0.1f, 0.1f },
            { 0.1f, 0.7f, 1 }, {0.1f, 0.7f, 1 }, {0.1f, 0.5f, 1 }, {0.1f, 0.5f, 1 }, {0.1f, 0.5f, 1 }, {0.1f, 0.2f, 1 }, { 0.1f, 0.2f, 1 }, {0.1f, 0.1f, 1 } };

    // Start is called before the first frame update
    void Start()
    {
        // With roopNo 1 the boss moves at 14 and has 250 health.
        Speed = 12 + StageController.roopNo * 2;
        hitLimit = 150 + StageController.roopNo * 100;

        getScore = 3000;
        intervalDef = 0.5f;
        audioSource = GetComponent<AudioSource>();
        //BossBarをいったん画面から出し、雰囲気を出す
        BossBar = GameObject.Find("BOSSHP");
        Vector3 BBpos = BossBar.transform.position;
        BBpos.x -= 1000.0f;
        BossBar.transform.position = BBpos;
        //PBossの文字
        BossBarT = GameObject.Find("Txt_HPBOSS");
        BBpos = BossBarT.transform.position;
        BBpos.x -= 1000.0f;
        BossBarT.transform.position = BBpos;
        //HPバー制御
        hitLimitb = hitLimit;
        bossSlider = BossBar.GetComponent<Slider>();
        // At full health the ratio is 1, so sv is 10 and the bar takes row 10 of bc.
        sv = (int)((hitLimit / hitLimitb) * 10.0f);
        bossSlider.value = sv;
        // Relies on the slider's second child being the fill area and that child's first child
        // holding the fill Image; reordering the BOSSHP hierarchy changes which object is
        // coloured.
        FillArea = bossSlider.transform.GetChild(1).gameObject;
        BarImage = FillArea.transform.GetChild(0).gameObject.GetComponent<Image>();
        BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1.0f);
        des = false;
        interval = 0.0f;

    }

    // Update is called once per frame
    void Update()
    {
        ePos = transform.position;

        if (des)
        {
            Speed = Speed * 0.98f;
            // Per frame while dying, speed falls by 2% and the boss sinks 0.1.
            ePos.y -= 0.1f;
        }
        else
        {
            ePos.y = 40.0f;
        }

        // x is set, not offset, so the boss sways between -3 and +3 in world x on Time.time, one
        // cycle about every 6.3 seconds.
        ePos.x = Mathf.Sin(Time.time) * 3.0f;

        // Forward movement stops once z reaches -450, so the boss then holds its depth.
        if (ePos.z > -450.0f)
        {
            ePos.z -= Speed * Time.deltaTime;
        }       
        transform.position = ePos;

        // Left and right muzzles, 6 units to each side and 3 ahead in negative z.
        Pos1 = transform.position;
        Pos1.x -= 6.0f;
        Pos1.z -= 3.0f;

        Pos2 = transform.position;
        Pos2.x += 6.0f;
        Pos2.z -= 3.0f;

        interval += Time.deltaTime;
        // No volley count here: once Pos1.z is below -420 (the boss's own z below -417), it fires
        // every 0.5 s until it or the player ship dies.
        if (Pos1.z < -420.0f && myShipCollision.des == false && des == false && interval > intervalDef)
        {
            // Each muzzle gets deg 300 to 420 in 20-degree steps, seven bullets, at speed 18 +
            // roopNo.
            int deg = 300;
            for (int i = 0; i < 7; i++)
            {
                GameObject tama005Instance = Instantiate(tama005, Pos1, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = 18 + StageController.roopNo;
                tama005Instance.tag = "tamaE";

                tama005Instance = Instantiate(tama005, Pos2, Quaternion.identity);
                tama005Instance.GetComponent<TamaE005round>().deg = deg;
                tama005Instance.GetComponent<TamaE005round>().bulltmSpeed = 18 + StageController.roopNo;
                tama005Instance.tag = "tamaE";
                deg += 20;
            }
            interval = 0.0f;
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tama")
        {
            if (hitLimit > 0.0f)
            {
                hitLimit--;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound1);
                }

                // With hitLimitb 150, hitLimit 44 gives 2.93, which truncates to 2 and a red bar;
                // 45 gives 3 and the first blue row.
                sv = (int)((hitLimit / hitLimitb) * 10.0f);
                bossSlider.value = sv;
                BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1.0f);

                collision.gameObject.tag = "destroyed";
                Destroy(collision.gameObject);
                // The des check keeps a second kill from scheduling AfterDestroy again. The
                // stage-clear flag is set only while the player ship is alive.
                if (hitLimit <= 0.0f && des == false)
                {
                    des = true;
                    if (StageController.soundSwitch == 1)
                    {
                        audioSource.PlayOneShot(sound2);
                    }
                    this.GetComponent<ParticleSystem>().Play();
                    if (myShipCollision.des == false)
                    {
                        gameMain.stageClearTsw = true;
                    }
                    float z = Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    Invoke("AfterDestroy", 3.0f);
                }
            }
        }
        else if (collision.gameObject.tag == "myship")
        {
            // Ramming kills the boss without setting the stage-clear flag; the score is still
            // decided later in AfterDestroy.
            if (des == false)
            {
                hitLimit = 0;
                des = true;
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound2);
                }
                this.GetComponent<ParticleSystem>().Play();
                Invoke("AfterDestroy", 3.0f);
            }
        }
    }

    private void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "tama")
        {
            if (hitLimit > 0.0f)
            {
                hitLimit -= 0.4f;
                // hitLimit can fall just below zero here, where sv truncates to 0.
                sv = (int)((hitLimit / hitLimitb) * 10.0f);
                bossSlider.value = sv;
                BarImage.color = new Color(bc[sv, 0], bc[sv, 1], bc[sv, 2], 1.0f);
                if (StageController.soundSwitch == 1)
                {
                    audioSource.PlayOneShot(sound1);
                }
                if (hitLimit <= 0.0f && des == false)
                {
                    des = true;
                    if (StageController.soundSwitch == 1)
                    {
                        audioSource.PlayOneShot(sound2);
                    }
                    this.GetComponent<ParticleSystem>().Play();
                    if (myShipCollision.des == false)
                    {
                        gameMain.stageClearTsw = true;
                    }
                    float z = Random.Range(-45, 45);
                    this.transform.rotation = Quaternion.Euler(0, 0, z);
                    // A trigger kill waits 5 s, where a collision kill waits 3 s.
                    Invoke("AfterDestroy", 5.0f);
                }
            }
        }
    }
    void AfterDestroy()
    {
        Destroy(this.gameObject);
        // The flag is static, so it is cleared here or it would carry into the next scene.
        gameMain.stageClearTsw = false;
        if (myShipCollision.des)
        {
            SceneManager.LoadScene("titleScene");
        }
        else
        {
            // The 3000 points are banked only if the player ship is still alive when this runs,
            // not at the moment of the kill.
            gameMain.score += getScore;
            // Undoes the 1000 shift from Start so the bar and label are back in their starting
            // place.
            Vector3 pos1 = BossBar.transform.position;
            pos1.x += 1000.0f;
            BossBar.transform.position = pos1;
            pos1 = BossBarT.transform.position;
            pos1.x += 1000.0f;
            BossBarT.transform.position = pos1;
            // StageController's static fields survive the scene load, so the stage number, score,
            // the player's remaining hits and shot style must be written before gameScene is
            // loaded.
            StageController.stageNo = 2;
            StageController.score = gameMain.score;
            StageController.hitLimitM = myShipCollision.hitLimit;
            StageController.myShotStyle = gameMain.myShotStyle;
            SceneManager.LoadScene("gameScene");
        }
    }
}
