using UnityEngine;
using UnityEngine.UI;

public class endingImageExchanger : MonoBehaviour
{
    public Image BgImage;
    public Sprite SP1;
    public Sprite SP2;
    public Sprite SP3;
    // Start is called before the first frame update
    void Start()
    {
        // With roopNo 0 the inspector sprite stays; loop 3 and above all use SP3.
        if(StageController.roopNo ==1){//ループラウンド数に対して画像を変更
                BgImage.sprite = SP1;
        }
        if(StageController.roopNo ==2){//ループラウンド数に対して画像を変更
                BgImage.sprite = SP2;
        }
        if(StageController.roopNo>=3){//ループラウンド数に対して画像を変更
                BgImage.sprite = SP3;
        }
    }
}
