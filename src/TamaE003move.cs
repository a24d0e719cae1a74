/*
 * Moves an enemy bullet straight along -z at 20 + 2*roopNo units per second and height 40. It
 * removes the bullet when it leaves the play box.
 */
using UnityEngine;

public class TamaE003move : MonoBehaviour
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

        bulltmSpeed = 20 + StageController.roopNo * 2;

                    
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
