/*
 * Click handler that starts restoring store purchases through MoneyManager.
 */
using UnityEngine;

public class RestorePurchasesOnClick : MonoBehaviour
{

    public void OnClick()
    {
        MoneyManager.RestorePurchases();
    }
}
