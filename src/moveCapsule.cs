/*
 * Moves a dropped pickup capsule toward negative z at 10 units per second, spinning it 5 degrees
 * about x each frame at a fixed height of 40, and removes it once it leaves the play bounds.
 */
using UnityEngine;

public class moveCapsule : MonoBehaviour
{
    Vector3 thisPos;
    /// <summary>
    /// The x bounds are taken from gameMain with xlimit1 lowered by 3 and xlimit2 raised by 3, so
    /// the x check uses those shifted values.
    /// </summary>
    private float xlimit1 = gameMain.xlimit1 - 3;
    private float xlimit2 = gameMain.xlimit2 + 3;
    private float zlimit1 = gameMain.zlimit1;
    private float zlimit2 = gameMain.zlimit2;
    private float capsuleSpeed;
    // Start is called before the first frame update
    void Start()
    {
        capsuleSpeed = -10;
    }

    // Update is called once per frame
    void Update()
    {
        thisPos = this.transform.position;
        thisPos.z += capsuleSpeed * Time.deltaTime;
        // The spin is per frame, not per second, so it runs faster at higher frame rates.
        this.transform.Rotate(new Vector3(5, 0, 0));
        thisPos.y = 40;
        this.transform.position = thisPos;
        if (this.thisPos.x < xlimit1 || this.thisPos.x > xlimit2) {
            Destroy(this.gameObject);
        }
        // Removed once z rises above zlimit1 or drops below zlimit2.
        if (this.thisPos.z > zlimit1 || this.thisPos.z < zlimit2) {
            Destroy(this.gameObject);
        }
    }
}
