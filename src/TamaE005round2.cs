/*
 * Moves an enemy bullet that turns steadily as it flies. The heading starts at the deg set by the
 * spawner and rises by 0.5 degrees every frame.
 */
using UnityEngine;

public class TamaE005round2 : MonoBehaviour
{private float xlimit1 = gameMain.xlimit1 - 3;
    private float xlimit2 = gameMain.xlimit2 + 3;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
    public double deg;
    private Vector3 thisPos;
    private float bulltmX;
    private float bulltmZ;

    public float bulltmSpeed;

    void Start()
    {
        thisPos = transform.position;
        double rad = System.Math.PI * deg / 180;
        bulltmX = (float)System.Math.Sin(rad);
        bulltmZ = (float)System.Math.Cos(rad) * -1;
                    
        bulltmSpeed += StageController.roopNo * 2;
    }

    void Update()
    {
        // The turn is per frame, not per second, so the turning rate follows the frame rate. From
        // deg 0 it takes 180 frames to swing from -z to +x.
        deg += 0.5f;
        double rad = System.Math.PI * deg/180;
        bulltmX = (float)System.Math.Sin(rad);
        bulltmZ = (float)System.Math.Cos(rad)*-1;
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
