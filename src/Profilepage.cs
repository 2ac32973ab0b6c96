/*
 * First-run name entry: the panel hides itself at once and whenever it is enabled after a username
 * has already been saved; otherwise Continue saves the name to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profilepage : MonoBehaviour
{
	public InputField _Inputfieldref;

	public Text Validationtext;

    private void Awake() {
		gameObject.SetActive(false);
		Validationtext.gameObject.SetActive(false);
    }
    private void OnEnable() {
		if (PlayerPrefs.HasKey(Upgradepage.Username)) {
			gameObject.SetActive(false);
		}
    }

    public void Selecteduserpic(int indexvalue)
	{
		PlayerPrefs.SetInt(Upgradepage.Selecteduserpicindex, indexvalue);
	}

	public void Continuebuttonclicked()
	{
		// At least four characters are needed, so "Ann" shows the validation text and is not
		// saved.
		if (_Inputfieldref.text.Length > 3) {
			PlayerPrefs.SetString(Upgradepage.Username, _Inputfieldref.text);
			gameObject.SetActive(false);
		} else {
			Validationtext.gameObject.SetActive(true);
			Debug.Log("Name should contain more than 3 letters");
		}
	}
}
