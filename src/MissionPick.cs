/*
 * A clickable mission node on the lobby map. UpdateState compares the node's position with the
 * current mission, sets its state and picks a sprite from LobbyMap. A click fills in the caption
 * and description, colours the text, glow and ring for that state, registers the node with the map
 * as the current pick and shows its panel. Deselect hides the panel again and puts it back under
 * the node. The LobbyMap comes from InstancePool, either in Start or lazily in UpdateState.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MissionPick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Stays -1 until UpdateState assigns it.
    /// </summary>
    [HideInInspector] public int index = -1;
    public MissionData missionData;

    public State pickState;
    public AddState addState;

    public Image image;
    public Image addIcon;
    public Image ringImage;
    public Image glowImage;

    public GameObject UIElement;

    public TextMeshProUGUI Caption;
    public TextMeshProUGUI Description;

    LobbyMap map;

    /// <summary>
    /// Needs map to be set, by Start or UpdateState, before any click arrives.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        Caption.text = Localization.Format("LevelCaption", missionData.index);

        switch (pickState)
        {
            case State.DONE:
                // Only DONE shows the stored best time, while the other unlocked states show
                // powerNeeded.
                Description.text = Localization.Format("RecordCaption", missionData.Record.FormatMinuteTime());
                Description.color = map.doneStateTextColor;
                glowImage.color = map.doneStateGlowColor;
                ringImage.color = map.doneStateGlowColor;
                break;
            case State.EASY:
                Description.text = Localization.Format("HardCaption", missionData.powerNeeded);
                Description.color = map.easyStateTextColor;
                glowImage.color = map.easyStateGlowColor;
                ringImage.color = map.easyStateGlowColor;
                break;
            case State.DIFFICULT:
                Description.text = Localization.Format("HardCaption", missionData.powerNeeded);
                Description.color = map.difficultStateTextColor;
                glowImage.color = map.difficultStateGlowColor;
                ringImage.color = map.difficultStateGlowColor;
                break;
            case State.IMPOSSIBLE:
                Description.text = Localization.Format("HardCaption", missionData.powerNeeded);
                Description.color = map.impossibleStateTextColor;
                glowImage.color = map.impossibleStateGlowColor;
                ringImage.color = map.impossibleStateGlowColor;
                break;
            case State.LOCKED:
                Description.text = Localization.Get("LockedCaption");
                Description.color = map.lockedStateTextColor;
                glowImage.color = map.lockedStateGlowColor;
                ringImage.color = map.lockedStateGlowColor;
                break;
        }
        map.SetCurrentPick(this);

        UIElement.SetActive(true);
        ringImage.gameObject.SetActive(true);
        // Moves the panel under the node's parent, which makes it a sibling of the node. Passing
        // false keeps its local transform values instead of its world position. Deselect reverses
        // this move.
        UIElement.transform.SetParent(transform.parent, false);
    }

    void Start()
    {
        map = InstancePool.Get<LobbyMap>();
    }

    public void Deselect()
    {
        UIElement.SetActive(false);
        UIElement.transform.SetParent(transform, false);
        ringImage.gameObject.SetActive(false);
        // Tweens the scale back to 1 over 0.1 seconds.
        transform.DOScale(1f, 0.1f);
    }

    /// <summary>
    /// If i is below current_i the state is DONE, and if above it is LOCKED. If they are equal, the
    /// state is DIFFICULT when powerNeeded exceeds the current car's rank, otherwise EASY. For
    /// example, i=3, current_i=3, powerNeeded 50 and rank 40 give DIFFICULT. This method itself
    /// never yields IMPOSSIBLE.
    /// </summary>
    public void UpdateState(int i, int current_i)
    {
        // UpdateState can run before Start, so the map is fetched here as well.
        if (map == null)
            map = InstancePool.Get<LobbyMap>();

        index = i;
        // Cleared on every call because only the LOCKED case turns the icon back on.
        addIcon.enabled = false;

        if (i < current_i)
        {
            pickState = State.DONE;
        }
        else if (i > current_i)
        {
            pickState = State.LOCKED;
        }
        else if (missionData.powerNeeded > DataModel.Inventory.CurrentCar.rank)
            pickState = State.DIFFICULT;
        else
            pickState = State.EASY;

        // Copies the state into missionData so code that reads the data sees the same state.
        missionData.state = pickState;

        switch (pickState)
        {
            case State.EASY:
                image.sprite = map.easyState;
                break;
            case State.DIFFICULT:
                image.sprite = map.difficultState;
                break;
            case State.IMPOSSIBLE:
                image.sprite = map.impossibleState;
                break;
            case State.DONE:
                image.sprite = map.doneState;
                break;
            case State.LOCKED:
                image.sprite = map.lockedState;
                addIcon.enabled = true;
                addIcon.sprite = map.lockedIcon;
                break;
        }
    }

    public enum State
    {
        DONE,
        EASY,
        DIFFICULT,
        IMPOSSIBLE,
        LOCKED
    }

    public enum AddState
    {
        REGULAR = 0,
        FEATURED = 1
    }
}
