/*
 * Scrolls the attached object upward until its y position passes twice the screen height. It then
 * waits one second before letting a touch load the game scene. passEnding loads that scene at any
 * time, while touchScreen does so only once finish is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class endingControllerforTxt : MonoBehaviour
{
    // スクロールさせるスピード
    private float textScrollSpeed = 100;

    // textを停止させる位置
    private float limitPosition = 2500;

    // スクロールを停止するフラグ
    private bool isStopEndRoll;

    // endRollCoroutineのインスタンスを生成
    private Coroutine endRollCoroutine;

    private bool finish;

    // Start is called before the first frame update
    void Start()
    {
        finish = false;
        float height = Screen.height;
        Debug.Log("sh"+height);
        // The stop point scales with the screen: on a 1080-pixel-tall screen the scroll stops once
        // y exceeds 2160.
        limitPosition = height*2;
    }

    // Update is called once per frame
    void Update()
    {
         // スタッフロールを動かし終えたか
        if (isStopEndRoll)
        {
            // コルーチンの開始
            // 停止していたらコルーチンを動かす
            endRollCoroutine = StartCoroutine(GoToNextScene());
        }
        else
        {
            // Textのpositionを調整
            if(transform.position.y <= limitPosition){
                // Multiplying by deltaTime makes the speed 100 units per second whatever the frame
                // rate.
                transform.position = new Vector2(transform.position.x, (transform.position.y + textScrollSpeed * Time.deltaTime));
            }else{
                isStopEndRoll = true;
            }
        }
    }

    IEnumerator GoToNextScene()
    {
        yield return new WaitForSeconds(1f);
        finish = true;
        yield return null; // 1フレーム待つ
    }

    public void passEnding(){
        SceneManager.LoadScene("gameScene");
    }

    public void touchScreen(){
        if(finish){
            SceneManager.LoadScene("gameScene");
        }
    }
}
