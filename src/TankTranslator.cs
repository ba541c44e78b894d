/*
 * Shifts the object sideways by TranslateDistance once per A or D key press. When
 * TrailTranslationEnabled is set, it also shifts every child trail by the same vector, so the
 * trails do not stretch across the jump.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class TankTranslator : MonoBehaviour
{

    public float TranslateDistance;
    public bool TrailTranslationEnabled;

    void Update()
    {
        var translation = Vector3.zero;
        // GetKeyDown fires once per press. A moves along +right and D along -right, and if both
        // keys go down in the same frame, A wins.
        if (Input.GetKeyDown(KeyCode.A))
        {
            translation = transform.right * TranslateDistance;
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            translation = -transform.right * TranslateDistance;
        }

        if (translation != Vector3.zero)
        {
            transform.Translate(translation, Space.World);
            if(TrailTranslationEnabled)
            {
                var trails = GetComponentsInChildren<TrailRenderer_Base>();
                foreach (var trailRenderer in trails)
                {
                    trailRenderer.Translate(translation);
                }    
            }
            
        }
    }
}
