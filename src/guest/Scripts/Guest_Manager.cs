/*
 * Serves textures by index. At Start the food and recipe arrays are replaced with everything
 * loaded from Resources under Textures/Stroke and Textures/Recipe, while the eye and clothes
 * arrays come from the inspector. GetMakeHpBar returns a new copy of the HP bar material on each
 * call.
 */
using UnityEngine;

public class Guest_Manager : MonoBehaviour
{

  
    [SerializeField]
    private Texture[] texFood;
    [SerializeField]
    private Texture[] texRecipe;
    [SerializeField]
    private Texture[] texClothes;
    [SerializeField]
    private Texture[] texEyes;
    [SerializeField]
    private Material matHpBar;


    void Start()
    {
        texFood = Resources.LoadAll<Texture>("Textures/Stroke");
        texRecipe = Resources.LoadAll<Texture>("Textures/Recipe");
    }


    public Texture GetTextureRecipe(int foodnum)
    {
        return texRecipe[foodnum];
    }

    public Texture GetTextureFood(int foodnum)
    {
        return texFood[foodnum];
    }

    public Texture GetTextureEyes(int idx)
    {
        return texEyes[idx];
    }

    public Texture GetTextureClothes(int idx)
    {
        return texClothes[idx];
    }

    public Material GetMakeHpBar()
    {
        return Instantiate(matHpBar);
    }
}
