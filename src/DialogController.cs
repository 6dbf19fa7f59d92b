/*
 * Drives one reusable dialog panel, such as pause/settings, level select, fail, level-up or
 * loading, and the GameObject's name picks which of these it acts as. Start finds the dialog's
 * children by exact name, keeps references to them and wires each known button to a handler on a
 * pointer-down event. Most actions are passed on to the shared GameController object, which also
 * supplies the sound and language settings, the localized texts and the level progress. Level
 * select shows one page of numbered level boxes at a time, and StartLevel holds the current page
 * position. LoadLevel starts an asynchronous scene load, and Update then draws its progress on
 * this dialog's percent text and bar.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Security.Cryptography;
using UnityEngine.UI;
using System.Linq;



public class DialogController : MonoBehaviour {

    /// <summary>
    /// Found by name in Start; every handler and every setting lookup goes through its
    /// GameController component, so an object with that name must exist in the scene.
    /// </summary>
    private GameObject GameController;
    public Sprite btnSoundOn,btnSoundOff;
    public Sprite Star, NoStar;
    
    
    /// <summary>
    /// Level number shown in the first level box; paging moves it by the number of boxes, so with 9
    /// boxes it takes the values 1, 10, 19 and so on.
    /// </summary>
    int StartLevel = 1;
    private GameObject HeadText,btnClose,btnHome,btnSelectLevel,btnRestart,btnSound,btnPlayNext,btnNext,btnPrev;
    /// <summary>
    /// Boxes in the order they appear as children; a box's index here is the pLevelBoxId that
    /// LevelBoxClick expects.
    /// </summary>
    private List<GameObject> LevelBox;
    private GameObject Message;
    private GameObject lbLanguage, cbTurkish, cbEnglish,cbGerman,cbPortuguese;
    private GameObject lbControlPosition, cbControlLeft, cbControlRight;
    /// <summary>
    /// Language code ("en", "tr", "de" or "pt") picked by ChangeLanguage from the saved setting, or
    /// by ChangeSetting from the toggles.
    /// </summary>
    public string Language;
    /// <summary>
    /// Loading progress outputs: the image is scaled along x from 0 to 1 and the text shows the
    /// percentage.
    /// </summary>
    private GameObject imgPercent, txtPercent;

    // Use this for initialization
    void Start() {
        GameController = GameObject.Find("GameController");

        LevelBox = new List<GameObject>();
        // Lowers the alpha of the dialog's own background Image to 0.4 so the scene behind stays
        // partly visible.
        Color col = gameObject.GetComponent<Image>().color;
        col.a = 0.4f;
        gameObject.GetComponent<Image>().color = col;
        
        // Only direct children are searched, and names must match exactly; a missing child leaves
        // its field null, and later code checks some of these fields for null but not all of them.
        for(int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject _child = gameObject.transform.GetChild(i).gameObject;
            if(_child.name == "HeadText")
            {
                HeadText = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "btnClose")
            {
                btnClose = gameObject.transform.GetChild(i).gameObject;
                // Each button gets a new EventTrigger whose PointerDown entry runs the handler, so
                // it fires when the button is pressed, not when it is released.
                EventTrigger trigger = btnClose.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { Close(); });
                trigger.triggers.Add(pointerDown);

            }

            if (_child.name == "btnHome")
            {
                btnHome = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnHome.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                // Home loads the main menu through this dialog's own LoadLevel, so this dialog
                // shows the load progress, whereas LevelBoxClick loads through the separate
                // loading dialog.
                pointerDown.callback.AddListener((eventData) => { LoadLevel(GameController.GetComponent<GameController>()._ScenesMainMenu); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "btnSelectLevel")
            {
                btnSelectLevel = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnSelectLevel.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { SelectLevelClick(); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "btnRestart")
            {
                btnRestart = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnRestart.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { RestartLevelClick(); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "btnSound")
            {
                btnSound = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnSound.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { Sound(); });
                trigger.triggers.Add(pointerDown);

                // Sets the icon to match the saved sound setting before the player toggles
                // anything.
                btnSound.GetComponent<Image>().sprite = GameController.GetComponent<GameController>().GameSetting.IsSound ? btnSoundOn : btnSoundOff;
            }

            if (_child.name == "btnPlayNext")
            {
                btnPlayNext = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnPlayNext.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { NextLevelClick(); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "btnNext")
            {
                btnNext = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnNext.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { NextLevel(); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "btnPrev")
            {
                btnPrev = gameObject.transform.GetChild(i).gameObject;
                EventTrigger trigger = btnPrev.AddComponent<EventTrigger>();
                var pointerDown = new EventTrigger.Entry();
                pointerDown.eventID = EventTriggerType.PointerDown;
                pointerDown.callback = new EventTrigger.TriggerEvent();
                pointerDown.callback.AddListener((eventData) => { PrevLevel(); });
                trigger.triggers.Add(pointerDown);
            }

            if (_child.name == "LevelBox")
            {
                // Every child named exactly "LevelBox" is added, so several boxes can share the
                // name, and their sibling order sets their level numbers.
                LevelBox.Add(gameObject.transform.GetChild(i).gameObject);
            }

            if (_child.name == "Message")
            {
                Message = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "lbLanguage")
            {
                lbLanguage = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbTurkish")
            {
                cbTurkish = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbEnglish")
            {
                cbEnglish = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbGerman")
            {
                cbGerman = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbPortuguese")
            {
                cbPortuguese = gameObject.transform.GetChild(i).gameObject;
            }
            if (_child.name == "lbControlPosition")
            {
                lbControlPosition = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbControlLeft")
            {
                cbControlLeft = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "cbControlRight")
            {
                cbControlRight = gameObject.transform.GetChild(i).gameObject;
            }

            if (_child.name == "imgPercent")
            {
                imgPercent = gameObject.transform.GetChild(i).gameObject;
                // Resets the progress bar; the two-argument Vector3 constructor sets z to 0.
                imgPercent.GetComponent<Image>().rectTransform.localScale = new Vector3(1.0f, 1.0f);
            }

            if (_child.name == "txtPercent") 
            {
                txtPercent = gameObject.transform.GetChild(i).gameObject;
                if (txtPercent != null)
                {
                    // Shows zero progress until Update starts writing load values.
                    txtPercent.GetComponent<Text>().text = "%0";
                }
            }
        }

        // In the main menu there is no level to leave or restart, so home, level select and
        // restart are hidden there.
        if (SceneManager.GetActiveScene().name == GameController.GetComponent<GameController>()._ScenesMainMenu)
        {
            if (btnHome != null)
            {
                btnHome.SetActive(false);
            }

            if (btnSelectLevel != null)
            {
                btnSelectLevel.SetActive(false);
            }

            if (btnRestart != null)
            {
                btnRestart.SetActive(false);
            }
        }

        // Builds the level page and the localized texts on first start, after every child
        // reference above has been found.
        if (!IsInitFinish)
        {
            LevelBoxInit();
            ChangeLanguage();
            IsInitFinish = true;
        }

    }
    // Update is called once per frame
    void Update() {
        if (_IsLoading)
        {
            if (_AsyncSceneLoad != null)
            {
                if (!_AsyncSceneLoad.isDone)
                {
                    // Unity reports async load progress only up to 0.9 until the scene activates,
                    // so dividing by 0.9 maps that range to 0 to 1; for example, progress 0.45
                    // gives 0.5.
                    float _Percent = Mathf.Clamp01(_AsyncSceneLoad.progress / 0.9f);
                    // Rounds to two decimals so the text shows whole percents: 0.5 becomes "%50"
                    // and the bar is drawn at half width.
                    _Percent = Mathf.Round(_Percent * 100) / 100;

                    if (txtPercent != null)
                    {
                        txtPercent.GetComponent<Text>().text = "%" + _Percent * 100f;
                    }
                    if (imgPercent != null)
                    {
                        imgPercent.GetComponent<Image>().rectTransform.localScale = new Vector3(_Percent, 1.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The caller decides whether the close button is shown, for dialogs the player may not simply
    /// dismiss, before the panel is activated.
    /// </summary>
    public void Show(bool isShowBtnClose)
    {
        if (btnClose != null)
        {
            btnClose.SetActive(isShowBtnClose);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// The pause/settings dialog reads its language toggles before it hides; after that the
    /// GameController is told which dialog closed, by name.
    /// </summary>
    void Close()
    {
        if (gameObject.name == "dlgPauseSetting")
        {
            ChangeSetting();
        }

        gameObject.SetActive(false);
        GameController.GetComponent<GameController>().CloseDialog(gameObject.name);
    }
    void Sound()
    {
        // Toggles sound, saves it, applies it through the GameController, and then updates the
        // button icon to the new state.
        GameController.GetComponent<GameController>().GameSetting.IsSound = !GameController.GetComponent<GameController>().GameSetting.IsSound;
        GameController.GetComponent<GameController>().GameSetting.SaveSetting();
        GameController.GetComponent<GameController>().SoundOnOff();
        btnSound.GetComponent<Image>().sprite = GameController.GetComponent<GameController>().GameSetting.IsSound ? btnSoundOn : btnSoundOff;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Header texts are chosen by the dialog's object name; the time-is-up dialog reuses the fail
    /// header text.
    /// </summary>
    public void ChangeLanguage()
    {
        if (gameObject.name == "dlgPauseSetting"  && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogPauseSetting;
        }

        if (gameObject.name == "dlgSelectLevel" && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogSelectLevel;
        }

        if (gameObject.name == "dlgFail" && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogYouFail;
        }

        if (gameObject.name == "dlgLevelUp" && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogLevelUp;
        }

        if (gameObject.name == "dlgTimeIsUp" && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogYouFail;
        }

        if (gameObject.name == "dlgLoading" && HeadText != null)
        {
            HeadText.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogLoading;
        }

        if (lbLanguage != null)
        {
            lbLanguage.GetComponent<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogLanguage;
        }

        // For each language toggle found, sets its label, checks it only if it matches the saved
        // language, and sets Language only on a match, so an unknown saved code leaves Language as
        // it was.
        if (cbEnglish != null)
        {
            cbEnglish.GetComponentInChildren<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogEnglish;
            cbEnglish.GetComponent<Toggle>().isOn = GameController.GetComponent<GameController>().GameSetting.Language == "en";
            Language = GameController.GetComponent<GameController>().GameSetting.Language == "en" ? "en" : Language;
        }

        if (cbTurkish != null)
        {
            cbTurkish.GetComponentInChildren<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogTurkish;
            cbTurkish.GetComponent<Toggle>().isOn = GameController.GetComponent<GameController>().GameSetting.Language == "tr";
            Language = GameController.GetComponent<GameController>().GameSetting.Language == "tr" ? "tr" : Language;
        }

        if (cbGerman != null)
        {
            cbGerman.GetComponentInChildren<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogGerman;
            cbGerman.GetComponent<Toggle>().isOn = GameController.GetComponent<GameController>().GameSetting.Language == "de";
            Language = GameController.GetComponent<GameController>().GameSetting.Language == "de" ? "de" : Language;
        }

        if (cbPortuguese != null)
        {
            cbPortuguese.GetComponentInChildren<Text>().text = GameController.GetComponent<GameController>().LanguageSetting.dialogPortuguese;
            cbPortuguese.GetComponent<Toggle>().isOn = GameController.GetComponent<GameController>().GameSetting.Language == "pt";
            Language = GameController.GetComponent<GameController>().GameSetting.Language == "pt" ? "pt" : Language;
        }

    }

    bool IsInitFinish = false;
    /// <summary>
    /// Hides the dialog and moves it to the end of its parent's children, which Unity UI draws last
    /// and so on top of its siblings.
    /// </summary>
    public void Init()
    {
        Hide();
        gameObject.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Nothing is done when no level boxes exist; when boxes exist, btnPrev and btnNext must be
    /// present, because they are used without a null check.
    /// </summary>
    public void LevelBoxInit()
    {
        if (LevelBox.Count > 0)
        {
            // Prev is hidden only on the first page, where StartLevel is 1.
            if (StartLevel == 1)
            {
                btnPrev.SetActive(false);
            }
            else
            {
                btnPrev.SetActive(true);
            }

            // Hides Next once the page after this one would start past MaxLevel; with StartLevel 1,
            // nine boxes and MaxLevel 10, Next stays for a page whose only entry is level 10.
            if ((StartLevel + LevelBox.Count) > GameController.GetComponent<GameController>().MaxLevel)
            {
                btnNext.SetActive(false);
            }
            else
            {
                btnNext.SetActive(true);
            }

            for (int i = 0; i < LevelBox.Count; i++)
            {
                // Labels the boxes with consecutive numbers, so StartLevel 10 with 9 boxes gives
                // 10 through 18; LevelBoxClick later reads the level back from this text.
                LevelBox[i].GetComponentInChildren<Text>().text = (i + StartLevel).ToString();

                // Child 1 of a box is shown only for levels that are not active, and children 2 to
                // 4 are its three star slots, each showing Star or NoStar from isStar for that
                // level and star index.
                if (GameController.GetComponent<GameController>().GameSetting.isLevelActive(i + StartLevel))
                {
                    LevelBox[i].GetComponent<Transform>().GetChild(1).GetComponent<Image>().gameObject.SetActive(false);
                    LevelBox[i].GetComponent<Transform>().GetChild(2).GetComponent<Image>().gameObject.SetActive(true);
                    LevelBox[i].GetComponent<Transform>().GetChild(3).GetComponent<Image>().gameObject.SetActive(true);
                    LevelBox[i].GetComponent<Transform>().GetChild(4).GetComponent<Image>().gameObject.SetActive(true);

                    LevelBox[i].GetComponent<Transform>().GetChild(2).GetComponent<Image>().sprite = GameController.GetComponent<GameController>().GameSetting.isStar(i + StartLevel, 1) ? Star : NoStar;
                    LevelBox[i].GetComponent<Transform>().GetChild(3).GetComponent<Image>().sprite = GameController.GetComponent<GameController>().GameSetting.isStar(i + StartLevel, 2) ? Star : NoStar;
                    LevelBox[i].GetComponent<Transform>().GetChild(4).GetComponent<Image>().sprite = GameController.GetComponent<GameController>().GameSetting.isStar(i + StartLevel, 3) ? Star : NoStar;
                }
                else
                {
                    LevelBox[i].GetComponent<Transform>().GetChild(1).GetComponent<Image>().gameObject.SetActive(true);
                    LevelBox[i].GetComponent<Transform>().GetChild(2).GetComponent<Image>().gameObject.SetActive(false);
                    LevelBox[i].GetComponent<Transform>().GetChild(3).GetComponent<Image>().gameObject.SetActive(false);
                    LevelBox[i].GetComponent<Transform>().GetChild(4).GetComponent<Image>().gameObject.SetActive(false);
                }
            }
        }
    }
    public void LevelBoxClick(int pLevelBoxId)
    {
        // Reads the level number back from the box label, so the label must be a plain integer or
        // int.Parse throws.
        int _Level = int.Parse(LevelBox[pLevelBoxId].GetComponentInChildren<Text>().text);
        // Clicks on inactive levels are ignored; an active level is loaded as the scene named
        // "Level" plus its number, for example "Level12", through the shared loading dialog.
        if (GameController.GetComponent<GameController>().GameSetting.isLevelActive(_Level))
        {
            GameController.GetComponent<GameController>().DialogLoading.GetComponent<DialogController>().LoadLevel("Level" + _Level);
        }
    }
    public void NextLevelClick()
    {
        GameController.GetComponent<GameController>().LevelNextLevelClick();
    }

    public void PrevLevel()
    {
        // Moves back one page by the box count and rebuilds it; Prev is visible only when
        // StartLevel is not 1.
        StartLevel = StartLevel - LevelBox.Count;
        LevelBoxInit();
    }

    public void NextLevel()
    {
        // Moves forward one page and rebuilds it; LevelBoxInit then decides whether Next stays
        // visible.
        StartLevel = StartLevel + LevelBox.Count;
        LevelBoxInit();
    }

    public void SelectLevelClick()
    {
        GameController.GetComponent<GameController>().LevelSelectLevelClick();
    }

    public void RestartLevelClick()
    {
        GameController.GetComponent<GameController>().LevelRestartLevelClick();
    }

    AsyncOperation _AsyncSceneLoad;
    bool _IsLoading = false;
    /// <summary>
    /// Activates this dialog so its Update runs and shows the progress; the scene loads through
    /// LoadSceneAsync's default single mode, which replaces the current scene when it finishes.
    /// </summary>
    public void LoadLevel(string pSceneName)
    {
        gameObject.SetActive(true);
        _AsyncSceneLoad = SceneManager.LoadSceneAsync(pSceneName);
        _IsLoading = true;
    }

    /// <summary>
    /// Starts from "en" and checks the toggles in the order English, Turkish, German, Portuguese,
    /// so with no toggle on the result is "en", and if several are on the last one checked wins.
    /// </summary>
    public void ChangeSetting()
    {
        string _SelectedLanguage = "en";

        _SelectedLanguage = cbEnglish.GetComponent<Toggle>().isOn ? "en" : _SelectedLanguage;
        _SelectedLanguage = cbTurkish.GetComponent<Toggle>().isOn ? "tr" : _SelectedLanguage;
        _SelectedLanguage = cbGerman.GetComponent<Toggle>().isOn ? "de" : _SelectedLanguage;
        _SelectedLanguage = cbPortuguese.GetComponent<Toggle>().isOn ? "pt" : _SelectedLanguage;

        // The choice is stored only in this dialog's Language field.
        Language = _SelectedLanguage;

    }

}
