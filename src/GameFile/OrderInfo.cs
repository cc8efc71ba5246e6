/*
 * Shows one order row on a price board: order number, recipe name, count and total price in
 * TextMeshPro labels, with a background material picked by order number. InitData sets the row up,
 * AddOrder and DecOrder change the count, and GetCount_n_Sum adds the row into a caller's running
 * totals. OrderAni separately clears an Animator's "bOrder" flag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class OrderAni : MonoBehaviour
{
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void FinishOrder()
    {
        anim.SetBool("bOrder", false);
    }
}

public class OrderInfo : MonoBehaviour
{
    [SerializeField] TextMeshPro txtOrder = null;
    [SerializeField] TextMeshPro txtRecipeName = null;
    [SerializeField] TextMeshPro txtCount = null;
    [SerializeField] TextMeshPro txtPrice = null;

    [SerializeField] Image image = null;
    [SerializeField] Material[] matBG;

    int nCoffeeType = -1;

    int nOrder;
    int nCount;
    float nEachPrice;
    float nSumPrice;

    public int Count
    {
        get { return nCount; }
        set
        {
            // The test adds the old count to the new one. From 1, DecOrder passes 0 and 1 + 0 >=
            // 1, so the count becomes 0. From 0 it passes -1, the test fails and the count stays
            // 0, so it never goes negative.
            if (nCount + value >= 1)
            {
                nCount = value;
                nSumPrice = nCount * nEachPrice;
            }
            else
            {
                nCount = 0;
                nSumPrice = 0f;
            }

        }
    }

    public void InitData(int order, int coffeeType)
    {
        float[][] selectedPrice = new float[2][] { new float[6] { 2500f, 4000f, 4500f, 5000f, 6000f, 6000f }, new float[6] { 2.5f, 4f, 4.5f, 5f, 6f, 6f } };

        nOrder = order;
        nCoffeeType = coffeeType;
        Count = 1;
        // Row comes from VRConfig.nLanguage (0 or 1) and column from coffeeType (0 to 5); other
        // values throw.
        nEachPrice = selectedPrice[VRConfig.nLanguage][coffeeType];
        // Recomputed here because the Count assignment above ran before nEachPrice held this
        // coffee's price.
        nSumPrice = nCount * nEachPrice;
        DrawUpdateOrderInfo();
    }

    public bool GetCoffee(int coffeeType)
    {
        return coffeeType == nCoffeeType;
    }

    public void AddOrder()
    {
        Count += 1;
        DrawUpdateOrderInfo();
    }

    public void DecOrder()
    {
        Count -= 1;
        DrawUpdateOrderInfo();

    }

    public void UpdateOrder(int order)
    {
        nOrder = order;
        DrawUpdateOrderInfo();
    }

    public float GetSum()
    {
        return nSumPrice;
    }

    /// <summary>
    /// Adds to the arguments rather than overwriting them, so callers start from zero and pass the
    /// same variables for every row.
    /// </summary>
    public void GetCount_n_Sum(ref int count, ref float sum)
    {
        count += Count;
        sum += nSumPrice;
    }


    private void DrawUpdateOrderInfo()
    {
        //초기화 해주는거
        txtOrder.text = nOrder.ToString();
        string[][] changedRecipe = new string[2][] { new string[] { "에스프레소", "아메리카노", "아이스아메리카노", "카푸치노", "카라멜마끼아또", "카페모카" }, new string[] { "Esspresso", "Americano", "Iced Americano", "Cappuccino", "Caramel Macchiato", "Cafe Mocha" } };
        txtRecipeName.text = changedRecipe[VRConfig.nLanguage][nCoffeeType];
        txtCount.text = $"{Count.ToString()}";
        // For example, 9000 shows as "9,000" and 13.5 as "13.5".
        txtPrice.text = string.Format("{0:#,##0.##}", nSumPrice);

        // Even order numbers use matBG[0] and odd ones matBG[1].
        if (nOrder % 2 == 0)
        {
            image.material = matBG[0];
        }
        else
        {
            image.material = matBG[1];
        }

        gameObject.SetActive(true);
    }
}
