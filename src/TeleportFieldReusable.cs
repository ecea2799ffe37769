/*
 * Pooled teleport field: an empty field whose view is also exposed typed as TeleportFieldView.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TeleportFieldView))]
public class TeleportFieldReusable : EmptyFieldReusable
{
    [SerializeField]
    private TeleportFieldView mTeleportFieldView;
    public TeleportFieldView TeleportFieldView
    {
        get
        {
            if (mTeleportFieldView == null)
            {
                // Null when the EmptyFieldView that was found is not a TeleportFieldView.
                mTeleportFieldView = EmptyFieldView as TeleportFieldView;
            }
            return mTeleportFieldView;
        }
    }
}
