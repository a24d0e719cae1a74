using UnityEngine;

/// <summary>
/// Player shot moving straight along +z at 25 units per second.
/// </summary>
public class JikiTamaController0 : MonoBehaviour
{
    private float xlimit1 = gameMain.xlimit1;
    private float xlimit2 = gameMain.xlimit2;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
	//自機の弾
	private float tamaSpeed = 25;
	private Vector3 tamaPos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        tamaPos = transform.position;
        tamaPos.z += tamaSpeed * Time.deltaTime;
		tamaPos.y = 40;
        transform.position = tamaPos;

		// Only the upper z bound is checked because this shot only moves toward +z.
		if(tamaPos.z >  zlimit1){
			Destroy(this.gameObject);
		}
        
    }
}
