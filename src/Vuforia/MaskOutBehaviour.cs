using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Changes made to this file could be overwritten when upgrading the QCAR SDK.
    /// Please take a look at the MaskOutAbstractBehavior and MaskOutAbstractBehaviourEditor classes for usage example.
    /// </summary>
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        /// <summary>
        /// Initialize settings
        /// </summary>
        void Start ()
        {
            //If QCAR is enabled, assign the mask material for the masking element to be visible
            if (QCARRuntimeUtilities.IsQCAREnabled())
            {
                // Expects a Renderer on the same object.
                var meshRenderer = GetComponent<Renderer> ();

                //If there are more than 1 material, create a material array for the MaskOut shader to be assigned
                int len = meshRenderer.materials.Length;

                // Every material slot gets maskMaterial, so the slot count stays the same. For
                // example, 3 slots get 3 copies.
                if (len == 1)
                    meshRenderer.sharedMaterial=maskMaterial;
                else
                {
                    Material[] mats = new Material[len];
                    for (int i = 0; i < len; i++)
                    {
                        mats[i] = maskMaterial;
                    }
                    meshRenderer.sharedMaterials = mats;
                }
            }
        }
    }
}
