/*
 * Keeps the cash and premium labels in line with the player's balances. OnEnable subscribes to the
 * money events and writes the current values, each change event rewrites its own label, and
 * OnDisable unsubscribes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class MoneyObserver : MonoBehaviour
{
    public TextMeshProUGUI cashLabel;
    public TextMeshProUGUI premiumLabel;
    public bool useTweening;

    private void OnEnable()
    {
        var info = DataModel.PlayerInfo;
        // Handlers are added in OnEnable and removed in OnDisable.
        info.MoneyChanged += CashMoneyChanged;
        info.PremiumChanged += PremiumMoneyChanged;

        cashLabel.text = info.Gold.ToString();
        premiumLabel.text = info.Premium.ToString();
    }

    private void PremiumMoneyChanged(int delta)
    {
        if (DataModel.PlayerInfo == null) return;
        var val = DataModel.PlayerInfo.Premium;
        if (useTweening)
        {
            // The tween starts from the balance before the change, which is current minus delta: a
            // balance of 500 after a +120 change counts from 380 to 500, starting after 0.3 s.
            var start = (int) val - delta;
            DOTween.To(() => start, x => premiumLabel.text = x.ToString(), (int) val, 1f).SetDelay(0.3f);
        }
        else
        {
            premiumLabel.text = val.ToString();
        }
    }

    private void CashMoneyChanged(int delta)
    {
        if (DataModel.PlayerInfo == null) return;
        var val = DataModel.PlayerInfo.Gold;
        if (useTweening)
        {
            var start = (int) val - delta;
            DOTween.To(() => start, x => cashLabel.text = x.ToString(), (int) val, 1f).SetDelay(0.3f);
        }
        else
        {
            cashLabel.text = val.ToString();
        }
    }

    private void OnDisable()
    {
        // Returns early when DataModel is not initialized or PlayerInfo is null, leaving the
        // handlers as they are.
        if (!DataModel.IsInitialized) return;
        var info = DataModel.PlayerInfo;
        if (info == null) return;
        info.MoneyChanged -= CashMoneyChanged;
        info.PremiumChanged -= PremiumMoneyChanged;
    }
}
