/*
 * Moves an enemy bullet along -z while its x swings around the spawn x by the cosine of a phase.
 */
using UnityEngine;

public class TamaE009moveCos : MonoBehaviour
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
        t = 90;
        bulltmSpeed = 25;
        // ox keeps the spawn x so the swing stays centered there while z advances on its own.
        ox = transform.position.x;
        bulltmSpeed += StageController.roopNo * 2;
        
    }

    void Update()
    {
        thisPos = transform.position;

        // The offset is ±1 unit. t is used in radians and starts at 90, so the first offset is
        // cos(90), not 1.
        thisPos.x = ox + (float)System.Math.Cos(t);
        thisPos.z -= bulltmSpeed * Time.deltaTime;
        thisPos.y = 40;
        transform.position = thisPos;

        // At 8 radians per second, one full swing takes about 0.79 seconds.
        t += 8 * Time.deltaTime;

        if(thisPos.x < xlimit1 || thisPos.x > xlimit2){
            Destroy(this.gameObject);
        }
        if(thisPos.z > zlimit1 || thisPos.z < zlimit2){
            Destroy(this.gameObject);
        }
    }

}
