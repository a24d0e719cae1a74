/*
 * Like the aimed bullet but loosely aimed: the target is the ship position shifted by up to 4
 * units on each axis. The direction is fixed in Start.
 */
using UnityEngine;

public class TamaE002move : MonoBehaviour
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

    void Start()
    {
		myshipPos = GameObject.Find("myShip").transform.position;
        Vector3 mp = myshipPos;
        // Each bullet draws its own offset, so a volley spreads around the ship instead of
        // converging on one point.
        mp.x += Random.Range(-4f, 4f);
        mp.z += Random.Range(-4f, 4f);
        thisPos = transform.position;

        ppx = mp.x - thisPos.x;
        ppz = mp.z - thisPos.z;
        ppP = (float)System.Math.Sqrt(System.Math.Pow(ppx, 2) + System.Math.Pow(ppz, 2));
        bulltmX = ppx/ppP;
        bulltmZ = ppz/ppP;

        // roopNo*2 is added twice, giving 16 + 4*roopNo; at roopNo 1 that is 20.
        bulltmSpeed = 16 + StageController.roopNo * 2;
        bulltmSpeed += StageController.roopNo * 2;

                    
    }

    void Update()
    {
        thisPos = transform.position;

        thisPos.x += bulltmX * bulltmSpeed * Time.deltaTime;
        thisPos.z += bulltmZ * bulltmSpeed * Time.deltaTime;
        thisPos.y = 40;
        transform.position = thisPos;

        if(thisPos.x < xlimit1 || thisPos.x > xlimit2){
            Destroy(this.gameObject);
        }
        if(thisPos.z > zlimit1 || thisPos.z < zlimit2){
            Destroy(this.gameObject);
        }
    }

}
