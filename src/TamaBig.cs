/*
 * Moves a large enemy bullet straight along -z at height 40 and removes it when it leaves the play
 * box, which is widened by 3 units on each x side.
 */
using UnityEngine;

public class TamaBig : MonoBehaviour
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
    private float bulltmSpeed;

    void Start()
    {
		myshipPos = GameObject.Find("myShip").transform.position;

        // roopNo*2 is added twice, so the speed is 25 + 4*roopNo; at roopNo 1 that is 29.
        bulltmSpeed = 25 + StageController.roopNo * 2;
        bulltmSpeed += StageController.roopNo * 2;
    }

    void Update()
    {
        thisPos = transform.position;

        thisPos.z -= bulltmSpeed * Time.deltaTime;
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
