/*
 * Moves a bullet along a fixed heading in the horizontal plane at height 40. It removes the bullet
 * once it leaves the play box, which is widened by 3 units on each x side.
 */
using UnityEngine;

public class JikiTamaControllerMulti : MonoBehaviour
{
    public double deg;
    private float xlimit1 = gameMain.xlimit1 - 3;
    private float xlimit2 = gameMain.xlimit2 + 3;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
    private Vector3 thisPos;
    private float bulltmX;
    private float bulltmZ;
    private float bulltmSpeed;

    void Start()
    {
        thisPos = transform.position;
        // deg is measured from +z toward +x, so sin gives the x share and cos the z share of a
        // unit vector. For example, 0 flies along +z and 90 along +x.
        double rad = System.Math.PI * deg / 180;
        bulltmX = (float)System.Math.Sin(rad);
        bulltmZ = (float)System.Math.Cos(rad);

        bulltmSpeed = 25;

                    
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
