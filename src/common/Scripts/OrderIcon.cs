/*
 * Shows one pending order as an icon with a picture, the drink name and a number. Start swaps the
 * image's shared material for a private copy, so SetDraw's texture change only affects this icon;
 * SetDraw therefore has to run after Start. Guest.Waiting updates the timer held in gst on the
 * icon it receives from the player.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class OrderIcon : MonoBehaviour
{
    private Material matImage;
    private int nOrderNum = -1;
    private int nChairNum = -1;

    [SerializeField]
    private Image image;

    [SerializeField]
    private TextMeshPro text;

    [SerializeField]
    private TextMeshPro txtIndex;

    public int nCreateIndex;

    public GuestTimer gst;

    // Start is called before the first frame update
    void Start()
    {
        matImage = image.material;
        image.material = Instantiate(matImage);
    }


    public void SetDraw(Texture tex, int chairnum, int ordernum, int idx)
    {
        // Rows are languages, selected by VRConfig.nLanguage, and columns are order numbers, so
        // ordernum must be 0 to 5.
        string[][] arrStrFood = new string[][] { new string[] {"에스프레소", "아메리카노", "아이스아메리카노", "카푸치노", "카라멜마끼아또", "카페모카"},
                                            new string[] {"Esspresso", "Americano", "Iced Americano", "Cappuccino", "Caramel Macchiato", "Cafe Mocha"}};
                                            
        image.material.SetTexture("_BaseMap", Instantiate(tex));

        nChairNum = chairnum;
        nOrderNum = ordernum;
        text.text = arrStrFood[VRConfig.nLanguage][ordernum];
        txtIndex.text = idx.ToString();

        nCreateIndex = idx;
}

    public int OrderNum
    {
        get { return nOrderNum; }
    }

    public int ChairNum
    {
        get { return nChairNum; }
        set { nChairNum = value; }
    }
}
