/*
 * Fires an enemy bullet at the player ship's position as taken in Start. It flies in that fixed
 * direction at height 40 until it leaves the play box.
 */
using UnityEngine;

public class TamaE001move : MonoBehaviour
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
        thisPos = transform.position;

        // Unit vector from the bullet toward the ship. For a ship at dx 3 and dz -4, ppP is 5 and
        // the direction is (0.6, -0.8).
        ppx = myshipPos.x - thisPos.x;
        ppz = myshipPos.z - thisPos.z;
        ppP = (float)System.Math.Sqrt(System.Math.Pow(ppx, 2) + System.Math.Pow(ppz, 2));
        bulltmX = ppx/ppP;
        bulltmZ = ppz/ppP;

        // roopNo*2 is added twice, giving 18 + 4*roopNo.
        bulltmSpeed = 18 + StageController.roopNo * 2;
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
