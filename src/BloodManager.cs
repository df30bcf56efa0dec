/*
 * Shows the Blood object, then a coroutine hides it again one second later.
 */
using UnityEngine;
using System.Collections;

public class BloodManager : MonoBehaviour {

  #region Attributes 

  public GameObject Blood;

  #endregion 

  #region Methods

  public void ShowBlood() {
    Blood.SetActive(true);

    // Each call starts its own coroutine, so an earlier call can hide the object sooner.
    StartCoroutine(hideBlood());
  }

  private IEnumerator hideBlood() {
    yield return new WaitForSeconds(1f);
    Blood.SetActive(false);
  }
  #endregion 
}
