/*
 * Drives the lobby mission map. Awake gives each mission pick its state from its array position
 * and the saved mission index, then clicks the saved pick. SetCurrentPick moves the selection,
 * notifies listeners, scrolls the view to the pick and shows the race buttons that fit its lock
 * state and the current car's rank. The saved index is stored in ObscuredPrefs under
 * currentMission.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class LobbyMap : InstanceBehaviour
{
    public ScrollRect scrollView;
    public MissionPick currentPick;

    public MissionPick[] picks;
    public Action<MissionPick> OnCurrentMissionChanged;

    [Header("State icons")]
    public Sprite doneState;
    public Sprite easyState;
    public Sprite difficultState;
    public Sprite impossibleState;
    public Sprite lockedState;
    public Sprite featuredIcon;
    public Sprite lockedIcon;

    [Header("Start race button")]
    public GameObject raceEasyButton;
    public GameObject raceDifficultButton;
    public GameObject raceImpossibleButton;
    public GameObject raceLockedButton;
    public GameObject GoStoreButton;

    public float switchDuration = 0.5f;
    public Ease easing = Ease.Linear;

    [Header("Text")]
    public Color doneStateTextColor = Color.white;
    public Color easyStateTextColor = Color.white;
    public Color difficultStateTextColor = Color.yellow;
    public Color impossibleStateTextColor = Color.red;
    public Color lockedStateTextColor = Color.red;

    [Header("Glow")]
    public Color doneStateGlowColor = Color.white;
    public Color easyStateGlowColor = Color.white;
    public Color difficultStateGlowColor = Color.yellow;
    public Color impossibleStateGlowColor = Color.red;
    public Color lockedStateGlowColor = Color.red;

    ObscuredInt currentMissionIndex;
    /// <summary>
    /// Stays -1 until SetCurrentPick runs with a pick other than the current one.
    /// </summary>
    public int currentSelectedPickIndex = -1;

    public int CurrentPickIndex
    {
        // Reads the stored value on every get, defaulting to 0, so the index survives restarts;
        // the setter writes straight back to storage.
        get { return ObscuredPrefs.GetInt("currentMission", 0); }
        set
        {
            currentMissionIndex = value;
            ObscuredPrefs.SetInt("currentMission", currentMissionIndex);
        }
    }

    public override void Awake()
    {
        base.Awake();

        int i = 0;
        foreach (var missionPick in picks)
        {
            // The order of the picks array decides the index each pick is given.
            missionPick.UpdateState(i, CurrentPickIndex);
            i++;
        }

        // The saved index must lie within picks or this throws IndexOutOfRangeException; the null
        // event data is handed on to MissionPick.
        picks[CurrentPickIndex].OnPointerClick(null);
    }

    public void SetCurrentPick(MissionPick pick)
    {
        // Reselecting the current pick returns before any callback, scroll or scale tween.
        if (currentPick == pick)
            return;

        // currentPick is dereferenced here, so it has to be assigned before the first change.
        currentPick.Deselect();
        currentPick = pick;
        currentSelectedPickIndex = pick.index;

        OnCurrentMissionChanged.CallCallback(currentPick);
        SetPositionUpdate(currentPick.GetComponent<RectTransform>().anchoredPosition);

        pick.transform.DOScale(1.2f, 0.3f).SetDelay(0.1f);

        // Every button is switched off first, so only the ones chosen below stay on.
        raceEasyButton.SetActive(false);
        raceDifficultButton.SetActive(false);
        raceImpossibleButton.SetActive(false);
        raceLockedButton.SetActive(false);
        GoStoreButton.SetActive(false);
        if (pick.pickState != MissionPick.State.LOCKED)
        {
            // Example: powerNeeded 40 with car rank 45 shows the easy button; equal values such as
            // 45 and 45 count as difficult and also show the store button.
            if (pick.missionData.powerNeeded < DataModel.Inventory.CurrentCar.rank)
            {
                raceEasyButton.SetActive(true);
            }
            else if (pick.missionData.powerNeeded >= DataModel.Inventory.CurrentCar.rank)
            {
                raceDifficultButton.SetActive(true);
                GoStoreButton.SetActive(true);
            }
        }
        else
        {
            raceLockedButton.SetActive(true);
        }
    }

    private void SetPositionUpdate(Vector2 position)
    {
        Vector2 posibleRange = new Vector2(scrollView.gameObject.GetComponent<RectTransform>().rect.width,
            scrollView.gameObject.GetComponent<RectTransform>().rect.height);

        Vector2 totalSize = new Vector2(scrollView.content.rect.width, scrollView.content.rect.height);

        // Example: content 2000 wide, view 800, pick at x 900 gives 900*2/2000 - 800/2000 = 0.9 -
        // 0.4 = 0.5; results outside 0..1 are clamped to the ends.
        float horizontal = Mathf.Clamp((position.x * 2f / totalSize.x) - (posibleRange.x / totalSize.x), 0f, 1f);
        float vertical = Mathf.Clamp((position.y * 2f / totalSize.y) - (posibleRange.y / totalSize.y), 0f, 1f);

        // Tweens normalizedPosition over switchDuration with the chosen ease instead of jumping.
        DOTween.To(() => scrollView.normalizedPosition, x => scrollView.normalizedPosition = x,
            new Vector2(horizontal, vertical), switchDuration).SetEase(easing);
    }
}
