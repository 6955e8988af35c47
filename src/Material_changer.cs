using UnityEngine;

public class Material_changer : MonoBehaviour
{
    public MeshRenderer[] MateriaList;
    public Material[] matList;

    //Use for to change any texture on the object
    public void MaterialTexturesChange(int index)
    {
        for (int i = 0; i < MateriaList.Length; i++)
        {
            // All renderers get the same material; index must be within matList.
            MateriaList[i].material = matList[index];
        }
    }
}
