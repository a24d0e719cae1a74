/*
 * Moves an enemy bullet along -z while its x swings ±1 unit around the spawn x by the sine of a
 * phase.
 */
using UnityEngine;

public class TamaE009moveSin : MonoBehaviour
{
    private float xlimit1 = gameMain.xlimit1 - 3;
    private float xlimit2 = gameMain.xlimit2 + 3;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
    private Vector3 myshipPos;
    private Vector3 thisPos;
    private float ppx;
    private float ppz;
    private float ppP;
    private float bulltmX;
    private float bulltmZ;
    private float bulltmSpeed;
    private float t;
    private float ox;
    
    void Start()
    {
		myshipPos = GameObject.Find("myShip").transform.position;
        // With t at 0 the sine offset is 0, so the bullet starts exactly at its spawn x.
        t = 0;
        bulltmSpeed = 25;
        ox = transform.position.x;
        bulltmSpeed += StageController.roopNo * 2;
        
    }

    void Update()
    {
        thisPos = transform.position;

        thisPos.x = ox + (float)System.Math.Sin(t);
        thisPos.z -= bulltmSpeed * Time.deltaTime;
        thisPos.y = 40;
        transform.position = thisPos;

        // t is in radians and grows by 8 per second, so one full swing takes about 0.79 seconds.
        t += 8 * Time.deltaTime;

        if(thisPos.x < xlimit1 || thisPos.x > xlimit2){
            Destroy(this.gameObject);
        }
        if(thisPos.z > zlimit1 || thisPos.z < zlimit2){
            Destroy(this.gameObject);
        }
    }
}
