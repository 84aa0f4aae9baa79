/*
 * Walks up the parents and searches each one's children for an EffectSettings, then reports a
 * collision to it at Start and again on each re-enable.
 */
using UnityEngine;

public class OnStartSendCollision : MonoBehaviour
{
    private EffectSettings effectSettings;
    private bool isInitialized = false;

    void GetEffectSettingsComponent(Transform tr)
    {
        Transform curTr = tr.parent;
        if (null != curTr)
        {
            effectSettings = curTr.GetComponentInChildren<EffectSettings>();
            if (null == effectSettings)
            {
                GetEffectSettingsComponent(curTr.transform);
            }
        }
    }

    void Start()
    {
        GetEffectSettingsComponent(transform);

        effectSettings.OnCollisionHandler(new CollisionInfo());

        isInitialized = true;
    }

    void OnEnable()
    {
        // Unity runs the first OnEnable before Start, so the flag skips that call until the lookup
        // has run.
        if (isInitialized)
        {
            effectSettings.OnCollisionHandler(new CollisionInfo());
        }
    }
}
