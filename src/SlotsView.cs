/*
 * Builds the slot machine panel from a prefab and exposes its widgets and button events to
 * whatever controls the game. Awake wires the spin button and three lock buttons to forwarding
 * handlers and caches the drunkness label. The other widgets are looked up by child path on first
 * access and then cached. Lock buttons use the suffixes 0 to 2, while item panels and multiplier
 * labels use 1 to 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotsView : BasicView {
	// Path to prefab
    private const string SLOTS_PANEL = "Prefabs/GUI_v2/SlotsPanelv2";

    // Widget paths
    private const string BTN_SPIN = "CenterAnchor/SlotsHolder/BtnSpin";
    private const string SP_ITEMS = "CenterAnchor/SlotsHolder/Slots/ItemPanel/Items";
    private const string LBL_DRUNKNESS = "CenterAnchor/SlotsHolder/LblDrunkiness";
    private const string LBL_MULTIPLIER = "CenterAnchor/SlotsHolder/Slots/Multiplier/LblX";
    private const string BTN_LOCK = "CenterAnchor/SlotsHolder/LockButtons/BtnLock";
    private const string SLOTS_HOLDER = "CenterAnchor/SlotsHolder";

    #region {{ Actions }}
    // Actions
    public UIEventListener.VoidDelegate onClickSpin;  
    public UIEventListener.VoidDelegate onClickLock;
    #endregion
  
	// Widgets
    private UILabel lblDrunkness;
    private UIButton btnSpin;
    private GameObject _slotsHolder;
    private List<GameObject> slotsItems = new List<GameObject>();
    private List<GameObject> btnLock = new List<GameObject>();
    private List<UILabel> _lblMultiplier = new List<UILabel>();

    #region {{ Constructor }}
    // Constructor
    public static SlotsView Create() {
        return Create<SlotsView>(SLOTS_PANEL);
    }
    #endregion

    #region {{ Event Handlers }}
    // Event Handlers
    void Awake() {
        UIEventListener.Get(GetChild(BTN_SPIN)).onClick += OnClickSpin;
        
        // All three lock buttons share one handler, and the GameObject passed on tells the
        // listener which button was clicked.
        for (int x = 0; x < 3; x++) {
            UIEventListener.Get(GetChild(BTN_LOCK + x.ToString())).onClick += OnClickLock;
        }

        lblDrunkness = GetChild(LBL_DRUNKNESS).GetComponent<UILabel>();
    }

    void Start() {
    }

    void OnClickSpin(GameObject go) {
        // With no subscriber the click is dropped instead of raising a null reference.
        if (onClickSpin != null) {
            onClickSpin(go);
        }
    }

    void OnClickLock(GameObject go) {
        if (onClickLock != null) {
            onClickLock(go);
        }
    }
    #endregion

    #region {{ Getters and Setters }}
    // Getters and Setters
    public List<GameObject> SlotItems {
        get {
            // An empty list means the lookup has not run yet; once filled, later reads return the
            // same three objects.
            if (slotsItems.Count == 0) {
                for (int x = 1; x <= 3; x++) {
                    slotsItems.Add(GetChild(SP_ITEMS + x.ToString()));
                }
            }

            return slotsItems;
        }
    }

	public List<GameObject> BtnLock {
		get {
            if (btnLock.Count == 0) {
                for (int x = 0; x < 3; x++) {
                    btnLock.Add(GetChild(BTN_LOCK + x.ToString()));
                }
            }
            
			return btnLock;
		}
	}
	
	public UIButton BtnSpin {
		get {
			// The button component is fetched once and then reused.
			if (btnSpin == null) {
				btnSpin = GetChild(BTN_SPIN).GetComponent<UIButton>();
			}
			
			return btnSpin;
		}
	} 

    public GameObject SlotsHolder {
        get {
            if (_slotsHolder == null) {
                _slotsHolder = GetChild(SLOTS_HOLDER);                
            }

            return _slotsHolder;
        }
    }

    public void SetDrunkness(float value) {
        // Format "0" rounds to a whole number, so 42.6 shows as "43% DRUNKNESS"; lblDrunkness is
        // assigned only in Awake, which must have run first.
        lblDrunkness.text = value.ToString("0") + "% DRUNKNESS";
    }

    public List<UILabel> LblMultiplier {
        get {
            if (_lblMultiplier.Count == 0) {
                for (int x = 1; x <= 3; x++) {
                    _lblMultiplier.Add(GetChild(LBL_MULTIPLIER + x.ToString()).GetComponent<UILabel>());
                }
            }

            return _lblMultiplier;
        }
    }
    #endregion
}
