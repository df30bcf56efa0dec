/*
 * Holds a wallet row's three texts, which Scene.Row fills by field name.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarnedRowManager : MonoBehaviour {

  #region

  public Text Message;
  public Text Points;
  public Text AchDate;

  #endregion
}
