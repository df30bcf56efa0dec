using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour {
  #region Attributes

  /// <summary>
  /// Counts Start calls across all instances; it is never decremented.
  /// </summary>
  private static int instances = 0;

  /// <summary>
  /// This Singleton instance.
  /// </summary>
  private static AudioManager myInstance = null;

  #endregion

  #region Parameters

  /// <summary>
  /// the sprites to set when the player click on sound buttons.
  /// </summary>
  public Sprite[] MuteUnmute;

  /// <summary>
  /// the object sprites sound buttons
  /// </summary>
  public SpriteRenderer[] SoundButtonsGameObject;

  /// <summary>
  /// the UI buttons to set.
  /// </summary>
  public Button[] SoundButtons;

  /// <summary>
  /// True if the scene use the Unity UI component for the sound buttons, otherwise false.
  /// </summary>
  public bool UseUI = true;

  #endregion

  #region Getters & Setters

  /// <summary>
  /// Singleton of Audiomanager.
  /// </summary>
  /// <value>The instance.</value>
  public static AudioManager Instance
  {
    get
    {
      if (myInstance == null)
      {
        // Falls back to a scene search when accessed before any Start has run.
        myInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
      }

      return myInstance;
    }
  }

  #endregion

  #region Methods Unity

  void Start() {
    try {
      instances++;
      // Only the first instance to start becomes the singleton; later ones still apply the saved
      // settings.
      if (instances > 1) {
        Debug.Log("Warning: There are more than one AudioManager at the level");
      }
      else
        myInstance = this;

      // Load sound
      loadSoundSettings();
    }
    catch (System.Exception ex) {
      Debug.Log(ex.Message);
    }
  }

  void OnApplicationPause(bool isInterrupted) {
    try {
      // Runs when the app resumes, reapplying the stored mute state.
      if (!isInterrupted) {
        // Load sound
        loadSoundSettings();
      }
    }
    catch (System.Exception ex) {
      Debug.Log(ex.Message);
    }
  }

  #endregion

  #region Methods

  /// <summary>
  /// Change UI state sprites of mute unmute buttons
  /// </summary>
  public void ChangeMuteUnmute() {
    try {
      // Toggles the saved state. MuteUnmute needs two entries: index 0 is the unmuted sprite and
      // index 1 the muted one.
      if (GetSoundState()) {
        SetSoundState(0);
        AudioListener.pause = false;

        // UseUI picks which array is updated; the other one is not read.
        if (UseUI) {
          foreach (Button soundButtonsIs in SoundButtons) {
            soundButtonsIs.image.sprite = MuteUnmute[0];
          }
        }
        else {
          foreach (SpriteRenderer soundButtonGameObjectIs in SoundButtonsGameObject) {
            soundButtonGameObjectIs.sprite = MuteUnmute[0];
          }
        }
      }
      else {
        SetSoundState(1);
        AudioListener.pause = true;
        if (UseUI) {
          foreach (Button soundButtonsIs in SoundButtons) {
            soundButtonsIs.image.sprite = MuteUnmute[1];
          }
        }
        else {
          foreach (SpriteRenderer soundButtonGameObjectIs in SoundButtonsGameObject) {
            soundButtonGameObjectIs.sprite = MuteUnmute[1];
          }
        }
      }
    }
    catch (System.Exception ex) {
      Debug.Log(ex.Message);
    }

  }

  /// <summary>
  /// Load sound message.
  /// </summary>
  public void loadSoundSettings() {
    try {
      // A missing key reads as 0, so the first run starts unmuted.
      if (GetSoundState()) {   // Muted
        if (UseUI) {
          foreach (Button soundButtonsIs in SoundButtons) {
            soundButtonsIs.image.sprite = MuteUnmute[1];
          }
        }
        else {
          foreach (SpriteRenderer soundButtonGameObjectIs in SoundButtonsGameObject) {
            soundButtonGameObjectIs.sprite = MuteUnmute[1];
          }
        }
        AudioListener.pause = true;
      }
      else {  // Unmuted
        if (UseUI) {
          foreach (Button soundButtonsIs in SoundButtons) {
            soundButtonsIs.image.sprite = MuteUnmute[0];
          }
        }
        else {
          foreach (SpriteRenderer soundButtonGameObjectIs in SoundButtonsGameObject) {
            soundButtonGameObjectIs.sprite = MuteUnmute[0];
          }
        }
        AudioListener.pause = false;
      }
    }
    catch (System.Exception ex) {
      Debug.Log(ex.Message);
    }
  }

  /// <summary>
  /// Save sound settings (0 unmuted or 1 muted).
  /// </summary>
  /// <param name="soundState">Sound state.</param>
  private void SetSoundState(int soundState) {
    PlayerPrefs.SetInt("SoundStateIs", soundState);
    // Flushes to disk so the choice survives an abrupt quit.
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Get the state of the sound, true is muted, otherwise false.
  /// </summary>
  /// <returns><c>true</c>, if the sound is muted, <c>false</c> otherwise.</returns>
  private bool GetSoundState() {
    // Any stored value other than 1 counts as unmuted.
    return PlayerPrefs.GetInt("SoundStateIs") == 1;
  }

  #endregion
}
