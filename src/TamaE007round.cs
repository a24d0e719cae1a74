using UnityEngine;

/// <summary>
/// Moves an enemy bullet from a spawner-set heading whose direction components drift randomly every
/// frame, giving a wandering path.
/// </summary>
public class TamaE007round : MonoBehaviour
{
	private float xlimit1 = gameMain.xlimit1 - 3;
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
        thisPos = transform.position;

        thisPos.x += bulltmX * bulltmSpeed * Time.deltaTime;
        thisPos.z += bulltmZ * bulltmSpeed * Time.deltaTime;
        thisPos.y = 40;
        // Each component shifts by up to 0.02 per frame and is never renormalized, so both the
        // heading and the actual speed wander.
        bulltmX += Random.Range(-0.02f, 0.02f);
        bulltmZ += Random.Range(-0.02f, 0.02f);
        transform.position = thisPos;

        if(thisPos.x < xlimit1 || thisPos.x > xlimit2){
            Destroy(this.gameObject);
        }
        if(thisPos.z > zlimit1 || thisPos.z < zlimit2){
            Destroy(this.gameObject);
        }
    }

}
