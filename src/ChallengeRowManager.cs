/*
 * Holds three UI Text references for a row's message, points and date.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeRowManager : MonoBehaviour {

  #region

  public Text Message;
  public Text Points;
  public Text AchDate;

  #endregion
}
