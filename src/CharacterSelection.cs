/*
 * Handles one character button in the selection menu. Start shows the button's overlay if it is
 * the active, unlocked character, and swaps in lock sprites when the character is locked. OnClick
 * runs only while the shown character stands idle on its base. It walks the old character out and
 * the chosen one in, records the choice in Characters, GameManager and DataController, and
 * reapplies the saved costume colours.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour {

    public int characterIndex;
    public GameObject overlay;
    private Characters _characters;
    Apparel item;
    public bool isLocked;
    public Characters characters
    {
        get
        {
            if (_characters == null)
            {
                _characters = Characters.persistentInstance;
            }
            return _characters;
        }
    }
	// Use this for initialization
	void Start () {
        isLocked = DataController.instance.GetPlayer(characterIndex).IsLocked;
        if (characterIndex == characters.activeCharIndex && !isLocked)
        {
            characters.prevSelected = overlay;
            overlay.SetActive(true);
        }
        else
        {
            overlay.SetActive(false);
        }
        if (isLocked)
        {
            UIButton ui = GetComponent<UIButton>();
            ui.normalSprite = ui.disabledSprite;
            // The lock sprite is picked by the first digit found in the object's name, tested in
            // the order 1 to 4. A name with none of these keeps its existing hover and pressed
            // sprites.
            if (gameObject.name.Contains("1"))
            {
                ui.hoverSprite = "btn_char01_lock";
                ui.pressedSprite = "btn_char01_lock";
            }
            else if (gameObject.name.Contains("2"))
            {
                ui.hoverSprite = "btn_char04_lock";
                ui.pressedSprite = "btn_char04_lock";
            }
            else if (gameObject.name.Contains("3"))
            {
                ui.hoverSprite = "btn_char03_lock";
                ui.pressedSprite = "btn_char03_lock";
            }
            else if (gameObject.name.Contains("4"))
            {
                ui.hoverSprite = "btn_char02_lock";
                ui.pressedSprite = "btn_char02_lock";
            }
        }
	}
    void OnClick()
    {
        if(!characters.onBaseTransform)
            return;
        // The info panel updates even when the already active character or a locked one is
        // clicked.
        MainMenuState.instance.SetCharacterInfo(characterIndex);
        if (characterIndex == characters.activeCharIndex)
        {
            return;
        }
        isLocked = DataController.instance.GetPlayer(characterIndex).IsLocked;
        if (characters.prevSelected != null && !isLocked)
        {
            characters.prevSelected.SetActive(false);
        }
        // A locked character skips the walk swap but still reaches the save and colour code below.
        if (!isLocked)
        {
            characters.prevSelected.SetActive(false);
            characters.prevSelected = overlay;
            characters.prevSelected.SetActive(true);
            // The old character walks toward the exit, where its ExitTrigger deactivates it. The
            // new one is activated before StartWalking because its OnEnable sets the animator that
            // StartWalking uses.
            CMController prev = characters.characterList[characters.activeCharIndex].GetComponent<CMController>();
            prev.StartWalking(true);
            CMController current = characters.characterList[characterIndex].GetComponent<CMController>();
            characters.characterList[characterIndex].SetActive(true);
            current.StartWalking(false);
            characters.activeCharIndex = characterIndex;
            GameManager.instance.selectedCharIndex = characterIndex;
            DataController.instance.SaveActiveCharacter(characterIndex);
            Debug.Log(characters.activeCharIndex + "  " + characterIndex);
        }
        PlayerData currentData = DataController.instance.GetPlayer(characterIndex);
        // Writes the lock flag just read back to the player record and saves it.
        currentData.IsLocked = isLocked;
        currentData.Save();
        item = characters.characterList[characterIndex].GetComponent<Apparel>();
        item.ChangeColor(item.Head, DataController.instance.GetCostume(characterIndex).head);
        item.ChangeColor(item.Body, DataController.instance.GetCostume(characterIndex).body);
        item.ChangeColor(item.LowerBody, DataController.instance.GetCostume(characterIndex).lowerBody );
        Debug.Log("clicked index:" + characters.activeCharIndex);
        static_audiomanager.getInstance.play_sfx("Audio/SFX/tap", transform.position);
    }
}
