using UnityEngine;
using Rooster;

/// <summary>
/// Panel help.
/// </summary>
public class PanelHelp : SingletonGame<PanelHelp> {
	/// <summary>
	/// The txt help.
	/// </summary>
	public tk2dTextMesh txtHelp;
	/// <summary>
	/// The trans.
	/// </summary>
	private Transform trans;
	/// <summary>
	/// The is show.
	/// </summary>
	private bool isShow = false;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		trans = transform;
	}
	/// <summary>
	/// Show the specified message.
	/// </summary>
	/// <param name="message">Message.</param>
	public void Show(string message){
		// Repeated Show calls are ignored while the panel is visible, so the first message stays
		// until Hide.
		if (isShow == false) {
			txtHelp.text = message;
			// Showing and hiding move the panel on or off screen by position; it is never
			// deactivated.
			trans.localPosition = new Vector3(0f, -2.76f, 10f);
			isShow = true;
		}
	}
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide(){
		if (isShow == true) {
			isShow = false;
			// Moved below the visible area instead of disabled, so the panel keeps its state.
			trans.localPosition = new Vector3(0f, -10f, 10f);
		}
	}
}
