/*
 * Holds the selectable characters, which are children of this object, and the index of the active
 * one. Start fills the list if it is empty and reads the active index from DataController. In the
 * menu it shows only the active character at a fixed pose; elsewhere it just activates it. Either
 * way it applies the saved costume colours. Other scripts read and write activeCharIndex,
 * prevSelected and onBaseTransform directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class Characters : MonoBehaviour {

    public static Characters persistentInstance;

    public GameObject prevSelected;
    public List<GameObject> characterList = new List<GameObject>();
    public int activeCharIndex;
    public bool onMenu;
    /// <summary>
    /// True while the displayed character stands idle at its slot. It is cleared when a new
    /// character walks in and set again by CMController.PlayIdle, and it gates CharacterSelection
    /// clicks.
    /// </summary>
    public bool onBaseTransform = true;

    public static Characters instance = null;

    GameObject menuView;
    Apparel item;

    void Awake()
    {
        // instance always points at the newest Characters. persistentInstance keeps the first one,
        // which survives scene loads.
        instance = this;

        if (persistentInstance == null)
        {
            DontDestroyOnLoad(gameObject);
            persistentInstance = this;
        }
    }

    public void Attach(Transform t)
    {
        gameObject.SetActive(true);
    }

    public void Detach()
    {
        gameObject.SetActive(false);
        transform.parent = null;
    }
    
	// Use this for initialization
	void Start () {
        // Child order gives each character's index, which is written into its CMController. A list
        // already filled in the inspector keeps its own order, and these indices are not set.
        if (characterList.Count == 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                characterList.Add(transform.GetChild(i).gameObject);
                transform.GetChild(i).GetComponent<CMController>().index = i;
                Debug.Log("index " + i);
            }
        }

        // The indexing below requires activeCharIndex to lie within characterList.
        activeCharIndex = DataController.instance.ActiveCharIndex;
        if (onMenu)
        {
            Debug.Log("character");
            for (int i = 0; i < characterList.Count; i++)
            {
                if (i == activeCharIndex)
                {
                    characterList[i].SetActive(true);
                }
                else
                {
                    characterList[i].SetActive(false);
                }
            }
            characterList[activeCharIndex].SetActive(true);
            // Places the active character at a fixed local pose for the menu view.
            characterList[activeCharIndex].transform.localPosition = new Vector3(1.02f, 0.26f, -7.56f);
            characterList[activeCharIndex].transform.localEulerAngles = new Vector3(0, -167.986f, 0);
            item = characterList[activeCharIndex].GetComponent<Apparel>();
            item.ChangeColor(item.Head, DataController.instance.GetCostume(activeCharIndex).head);
            item.ChangeColor(item.Body, DataController.instance.GetCostume(activeCharIndex).body);
            item.ChangeColor(item.LowerBody, DataController.instance.GetCostume(activeCharIndex).lowerBody);
        }
        else
        {
            characterList[activeCharIndex].SetActive(true);
            item = characterList[GameManager.instance.selectedCharIndex].GetComponent<Apparel>();
            item.ChangeColor(item.Head, DataController.instance.GetCostume(activeCharIndex).head);
            item.ChangeColor(item.Body, DataController.instance.GetCostume(activeCharIndex).body);
            item.ChangeColor(item.LowerBody, DataController.instance.GetCostume(activeCharIndex).lowerBody);
        }
	}

    public Vector3 GetCharacterPosition()
    {
        return characterList[activeCharIndex].transform.position;
    }

    public GameObject GetCharacterObject()
    {
        return characterList[activeCharIndex];
    }
    public void Hit(bool ishead)
    {
        characterList[activeCharIndex].GetComponent<CMController>().Hit(ishead);
    }
}
