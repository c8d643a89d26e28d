/*
 * Runs the title screen, where a tap on the title slides in three save-slot buttons, each labeled
 * with a saved player's name or "New Game". Init caches the prefab's children and wires their
 * click handlers. Show resets the screen to the title state and fetches a web message when any
 * player record exists. Populate relabels the slots from MetaPlayerManager data. A slot click
 * deletes, creates or loads a game, and a failed load is retried from the backup file. Both
 * creating and loading hand LoadingScreenMenu a lambda that reads LoadGameComplete, so the flag is
 * cleared right before each BeginLoad.
 */
using UnityEngine;
using System.Linq;

using Talbedex;

using MetaFiz;

public class TitleScreenMenu : MenuBaseSingleton<TitleScreenMenu>
{

    /// <summary>
    /// GameButtonClicked finds the slot number by comparing the clicked object against these three
    /// references.
    /// </summary>
    private GameObject _game1Button;
    private GameObject _game2Button;
    private GameObject _game3Button;

    /// <summary>
    /// Within this class, only the branch where both the save and its backup fail to load sets this
    /// back to true.
    /// </summary>
    public bool LoadGameComplete { get; set; }  // this is actually the MainMenu wait until load complete

    private GameObject _buttons;
    private GameObject _titles;
    private GameObject _touchToStartButton;

    private UILabel _messageLabel;
    /// <summary>
    /// Holds the text that followed an "[url]" marker in the web message; when it is empty, tapping
    /// the message does nothing.
    /// </summary>
    private string _messageUri;

    private UILabel _versionLabel;

    private UILabel _instructionsLabel;
    private GameObject _deleteAGameButton;

    /// <summary>
    /// Set by Populate when a player has a valid slot, and by CreateNewGame; the delete button is
    /// shown only when this and _buttonsShown are both true.
    /// </summary>
    private bool _savedGamesExist = false;

    bool _deleteMode = false;
    /// <summary>
    /// Stops ShowButtons from replaying the slide; Hide clears it so the next Show needs another
    /// tap on the title.
    /// </summary>
    bool _buttonsShown = false;

    public override string PrefabPath { get { return "TitleScreen"; } }

	public override void Init()
	{
		base.Init();
        
        // The prefab must contain these child paths, since Transform.Find returns null for a
        // missing child and reading gameObject from it throws.
        _game1Button = PrefabGo.transform.Find("Panel/Buttons/Game1").gameObject;
        _game2Button = PrefabGo.transform.Find("Panel/Buttons/Game2").gameObject;
        _game3Button = PrefabGo.transform.Find("Panel/Buttons/Game3").gameObject;

        _game1Button.transform.Find("Label").GetComponent<UILabel>().text = "New Game";
        _game2Button.transform.Find("Label").GetComponent<UILabel>().text = "New Game";
        _game3Button.transform.Find("Label").GetComponent<UILabel>().text = "New Game";

        _versionLabel = PrefabGo.transform.Find("Panel/VersionLabel").GetComponent<UILabel>();

        _messageLabel = PrefabGo.transform.Find("Panel/Buttons/MessageLabel").GetComponent<UILabel>();

        UIEventListener.Get(_game1Button).onClick += GameButtonClicked;
        UIEventListener.Get(_game2Button).onClick += GameButtonClicked;
        UIEventListener.Get(_game3Button).onClick += GameButtonClicked;

        _buttons = PrefabGo.transform.Find("Panel/Buttons").gameObject;
        _titles = PrefabGo.transform.Find("Panel/Titles").gameObject;
        _touchToStartButton = _titles.transform.Find("TapToBeginLabel").gameObject;

        UIEventListener.Get(_touchToStartButton).onClick += ShowButtons;
        UIEventListener.Get(_messageLabel.gameObject).onClick += MessageClicked;

        // Registers the clip under the name "SlideOver", which is the name ShowButtons plays, so
        // the prefab needs an Animation component.
        AnimationClip clip = Resources.Load("Animations/TitleScreenSlideOver", typeof(AnimationClip)) as AnimationClip;
        PrefabGo.animation.AddClip(clip, "SlideOver");

        _deleteAGameButton = PrefabGo.transform.Find("Panel/Buttons/DeleteAGameButton").gameObject;
        _instructionsLabel = PrefabGo.transform.Find("Panel/Buttons/InstructionsLabel").GetComponent<UILabel>();
        UIEventListener.Get(_deleteAGameButton).onClick += DeleteAGameButtonClicked;
	}

    /// <summary>
    /// Assign through this property rather than the field, because the setter also rewrites the
    /// instructions and the delete button label to match the mode; the [ff0000]...[-] markup is
    /// NGUI color encoding.
    /// </summary>
    public bool DeleteMode 
    {
        get {
            return _deleteMode;
        }
        set {
            _deleteMode = value;
            if(_deleteMode) 
            {
                _instructionsLabel.text = "Select Game to [ff0000]Delete[-]";
                _deleteAGameButton.transform.Find("Label").GetComponent<UILabel>().text = "Tap to Cancel";

            } else {
                _instructionsLabel.text = "Select Game";
                _deleteAGameButton.transform.Find("Label").GetComponent<UILabel>().text = "Delete a Game";
            }
            
        }
    }

    /// <summary>
    /// Flips delete mode, which amounts to DeleteMode = !_deleteMode.
    /// </summary>
    void DeleteAGameButtonClicked(GameObject go)
    {
        if(_deleteMode) {
            DeleteMode = false;
        } else {
            DeleteMode = true;
        }
    }

    /// <summary>
    /// Runs when the title's tap label is clicked. It activates the buttons at once, plays
    /// SlideOver forward, and deactivates the titles 0.21 s later. The version text is only filled
    /// in here, because Show clears it.
    /// </summary>
    public void ShowButtons(GameObject go)
    {
        if (_buttonsShown) {
            return;
        }

        NGUITools.SetActive(_buttons, true);
        Utils.CallLater(() => {
            NGUITools.SetActive(_titles, false);
        }, .21f);
        ActiveAnimation.Play(PrefabGo.animation, "SlideOver", AnimationOrTween.Direction.Forward);
        Audio.Instance.PlaySfx("woosh", 0.7f, 0.1f);

        _buttonsShown = true;

        _versionLabel.text = string.Format("Copyright 2013 Example Games, LLC.{0}All rights reserved. Version: {1}", "\n", FizMain.VersionString);

        // With no saves the delete button stays hidden even after the tap, and it also stays
        // hidden before the tap.
        NGUITools.SetActive(_deleteAGameButton, _savedGamesExist && _buttonsShown);
    }

    /// <summary>
    /// Each Show deactivates the buttons, so the screen always opens on the title. The web message
    /// is requested only when at least one player record exists.
    /// </summary>
    public override void Show(EAnimationStyle style) {
        base.Show(style);

        NGUITools.SetActive(_buttons, false);

        ScrollingBackgroundMenu.Instance.ScrimOnly = false;
        ScrollingBackgroundMenu.Instance.SetTint("00d1ff");

        TopBarMenu.Instance.Hide();

        NGUITools.SetActive(_deleteAGameButton, _savedGamesExist && _buttonsShown);

        _versionLabel.text = string.Empty;

        if(MetaPlayerManager.Instance.Data.Count() > 0) {
            LoadMessageFromWeb();
        }
    }

    /// <summary>
    /// Clears _buttonsShown and sets the background scrim from the scrolling-background option.
    /// </summary>
    public override void Hide(EAnimationStyle style) {
        base.Hide(EAnimationStyle.Left);
        _buttonsShown = false;
        ScrollingBackgroundMenu.Instance.ScrimOnly = !OptionsManager.Instance.useScrollingBackground;
    }

    /// <summary>
    /// Works in two passes: it first resets every slot label to "New Game", then overwrites the
    /// label of each slot a player occupies. This lets a slot freed by a deletion show "New Game"
    /// again. Call it again after player data changes.
    /// </summary>
    public void Populate()
    {
        _savedGamesExist = false;

        // Runs over 1..FizMain.kGameSlots and needs a matching Game{i} child for each number.
        for(int i = 1; i <= FizMain.kGameSlots; i++)
        {
            GameObject go = PrefabGo.transform.Find(string.Format("Panel/Buttons/Game{0}", i)).gameObject;
            go.transform.Find("Label").GetComponent<UILabel>().text = "New Game";
        }

        foreach(var player in MetaPlayerManager.Instance.Data)
        {
            // Only slots 1 to 3 are accepted here, matching the three buttons; a player outside
            // that range is logged and skipped.
            if(player.gameslot != 1 && player.gameslot != 2 && player.gameslot != 3) {
                Log.Error("Player " + player.Name + " has no gameslot set.");
                continue;
            }
            GameObject go = PrefabGo.transform.Find(string.Format("Panel/Buttons/Game{0}", player.gameslot)).gameObject;
            go.transform.Find("Label").GetComponent<UILabel>().text = player.Name;

            // Shrinks a long name so it fits the button.
            go.transform.Find("Label").GetComponent<UILabel>().ShrinkLabelToFit(2);
            _savedGamesExist = true;
        }

        NGUITools.SetActive(_deleteAGameButton, _savedGamesExist && _buttonsShown);
    }

    /// <summary>
    /// The label is cleared first, so an old message does not stay on screen when the device is
    /// offline or no reply arrives.
    /// </summary>
    void LoadMessageFromWeb() 
    {
        _messageLabel.text = string.Empty;

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return;
        }

        string messageUrl = string.Empty;
        messageUrl = "http://games.example/fiz/php/messageAndroid.php";

        if(!string.IsNullOrEmpty(messageUrl)) {
            WebRequest.Instance.Send(messageUrl,
                                 delegate(string s) {
                                    // The reply is split at the first "[url]": the text before it
                                    // is shown and the rest becomes the URI. For example, with
                                    // "Hi[url]x", start is 2, start + 5 = 7 skips the five marker
                                    // characters, and the URI is "x".
                                    int start = s.IndexOf("[url]");
                                    if(start == -1) {
                                        _messageLabel.text = s;
                                        _messageUri = string.Empty;
                                    }
                                    else {
                                        _messageLabel.text = s.Substring(0, start);
                                        _messageUri = s.Substring(start + 5, s.Length - (start + 5));
                                    }
                                    _messageLabel.ShrinkLabelToFit(3);

                                 },
                                 null);
        }
    }

    /// <summary>
    /// Opens the link only when the last message contained one.
    /// </summary>
    void MessageClicked(GameObject go) 
    {
        if(!string.IsNullOrEmpty(_messageUri)) {
            Application.OpenURL(_messageUri);
        }
    }

    /// <summary>
    /// Asks for a name, then relabels the button, starts the loading screen and marks that saves
    /// exist. After 0.05 s it builds the player and saves it. The game starts only when the save
    /// callback reports success, and a backup is taken first.
    /// </summary>
    public void CreateNewGame(GameObject go, int slotNumber, MetaPlayer fromOldGame)
    {
        var modal = new EnterTextModal();
        modal.Show("Name Your Brewery", "Brewco", delegate(string name) {
            go.transform.Find("Label").GetComponent<UILabel>().text = name;
            go.transform.Find("Label").GetComponent<UILabel>().ShrinkLabelToFit(2);

            LoadGameComplete = false;
            LoadingScreenMenu.Instance.BeginLoad("Create Game", () => LoadGameComplete, () => { return; });
            _savedGamesExist = true;

            Utils.CallLater(()=> {

                // For New Game +, the old game's save is loaded and then unloaded before
                // CreateGame(fromOldGame) runs. LoadedPid -1 means no save is loaded, so Unload is
                // skipped.
                if(fromOldGame != null)
                {
                    if(SaveManager.Instance.LoadedPid != -1) {
                        SaveManager.Instance.Unload();
                    }
                    SaveManager.Instance.Load(fromOldGame.id, null);
                    SaveManager.Instance.Unload();
                }

                // Saving stays off while the new player is created, loaded, named and given its
                // slot, then it is turned back on before the explicit save.
                SaveManager.Instance.SaveEnabled = false;
                if(SaveManager.Instance.LoadedPid != -1) {
                    SaveManager.Instance.Unload();
                }
                MetaPlayer player = FizMain.Instance.CreateGame(fromOldGame);
                SaveManager.Instance.Load(player.id, null);
                player.Name = name;
                player.gameslot = slotNumber;
                MetaPlayerManager.Instance.Dirty = true;
                SaveManager.Instance.SaveWhenAppropriate();
                SaveManager.Instance.SaveEnabled = true;
                // On a successful save the backup is written, New Game + skips the tutorial with a
                // notice, and the game starts with StartGame(false).
                SaveManager.Instance.Save(true, (b) => { 
                    if (b) {
                        SaveManager.Instance.Backup();
                        if (fromOldGame != null) {
                            TutorialManager.Instance.SkipTutorial("Welcome to New Game +", "We've skipped the tutorial this time around.  Don't forget about the new [e79e00]Fast Mode[-] in the Options Menu.\n\nHappy brewing!");
                        }
                        FizMain.Instance.StartGame(false);
                    }
                });
            }, 0.05f);
        });
    }

    /// <summary>
    /// A slot the sender doesn't match stays at -1. An empty slot in delete mode only leaves delete
    /// mode. An empty slot offers New Game + or Regular once any player has completed a career, and
    /// otherwise creates a Regular game. A filled slot opens DeleteGameModal in delete mode and is
    /// loaded otherwise.
    /// </summary>
    void GameButtonClicked(GameObject go) {
        Audio.Instance.PlaySfx("tick");

        int slot = -1;
        if(go == _game1Button) {
            slot = 1;
        } else if(go == _game2Button) {
            slot = 2;
        } else if(go == _game3Button) {
            slot = 3;
        }

        // A null result means the slot is empty.
        MetaPlayer player = MetaPlayerManager.Instance.Data.FirstOrDefault(x => x.gameslot == slot);

        if(player == null) { //create new game

            if(_deleteMode) {
                DeleteMode = false;
            }
            else if (MetaPlayerManager.Instance.APlayerHasCompletedCareer) {              
                
                var modal = new ModalBase();
                modal.PrefabGo.name = "CreateNewGamePlusPromptModal";
                // The prompt is destroyed on hide, so every click on an empty slot builds a fresh
                // modal.
                modal.DestroyOnHide = true;

                modal.AddButton("New Game +", (GameObject GameObject) => {
                    modal.Hide();
                    NewGamePlusModal.Instance.Populate(go, slot);
                    NewGamePlusModal.Instance.Show();
                });

                modal.AddButton("Regular", (GameObject GameObject) => {
                    modal.Hide();
                    CreateNewGame(go, slot, null);
                });

                modal.SetDimensions(800f, 400f);
                modal.SetText("Create New Game", "Which type of New Game do you want to create?\n\nNew Game + starts a new game using the Employees, Equipment, and Ingredients of a previously completed game.\n\nRegular starts a new game from scratch.");
                modal.Show();
            }
            else {
                CreateNewGame(go, slot, null);
            }
        } else if(_deleteMode) {

            DeleteGameModal.Instance.PopulateAndShow(slot);

        } else { //load old

            // Any save that is already loaded is unloaded before this slot's save is loaded, and
            // the work runs 0.05 s after BeginLoad.
            LoadGameComplete = false;
            LoadingScreenMenu.Instance.BeginLoad("Load Game", () => LoadGameComplete, () => { return; });
            Utils.CallLater(()=> {
                if(SaveManager.Instance.LoadedPid != -1) {
                    SaveManager.Instance.Unload();
                }
                SaveManager.Instance.Load(player.id, (success) => {
                    if (success) {
                        FizMain.Instance.StartGame();
                    }
                    else {
                        //Initial load of game save unsuccessful
                        SaveManager.Instance.Unload();

                        // For the retry, the failed save is unloaded, LoadFromBackup is set and
                        // player data is reloaded before loading again; the callback clears the
                        // flag whatever the outcome.
                        SaveManager.Instance.LoadFromBackup = true;
                        MetaPlayerManager.Instance.Load();
                        SaveManager.Instance.Load(player.id, (success2) => {
                            SaveManager.Instance.LoadFromBackup = false;
                            if (success2) {
                                //Second load of game save successful
                                Talbedex.Utils.CallLater(() => {
                                    Talbedex.SaveManager.Instance.Save(true, (b) => {
                                        FizMain.Instance.StartGame();
                                    });
                                });

                                var modal = new ModalBase();
                                modal.DestroyOnHide = true;
                                modal.PrefabGo.name = "LoadedFromBackupModal";
                                modal.SetDimensions(600f, 400f);
                                modal.AddButton("Okay", (GameObject GameObject) => {
                                    modal.Hide();
                                });
                                modal.SetText("Problem Loading!", "Your game was unable to be loaded normally.  This can happen if your device loses power while saving, or in other rare circumstances.\n\nWe've loaded the game from its backup file, but you may have lost a minute or two of progress.");
                                modal.Show();
                                modal.HideX();
                                Utils.CallLater(modal.RepositionTable);
                                modal.PrefabGo.transform.SetLocalPositionZ(-400f);
                            }
                            else {
                                //Can't load game save or backup file?
                                LoadGameComplete = true;

                                var modal = new ModalBase();
                                modal.DestroyOnHide = true;
                                modal.PrefabGo.name = "FailedToLoadFromBackupModal";
                                modal.AddButton("Okay", (GameObject GameObject) => {
                                    modal.Hide();
                                });
                                modal.AddButton("Support Site", (GameObject GameObject) => {
                                    modal.Hide();
                                    Application.OpenURL("http://support.games.example");
                                });
                                modal.SetDimensions(600f, 450f);
                                modal.SetText("Cannot Load Game", "We are unable to load your game, and we are also unable to load its backup file.  This can happen if your device loses power while saving, or in other rare circumstances.\n\nYour progress may have been lost.\n\nFor more info, please contact us by emailing support@games.example or by going to the support site.");
                                modal.Show();
                                modal.HideX();
                                Utils.CallLater(modal.RepositionTable);
                                modal.PrefabGo.transform.SetLocalPositionZ(-400f);

                            }
                        });
                    }
                });
            }, 0.05f);
        }

    }
}
