/*
 * Drag qualify result screen holding result labels, a scroll list, row items and four materials.
 * Start hides the click prompt, and the language hook refreshes four texts.
 */
using UnityEngine;

public class UIEndDragQualify : Menu {
	public SpriteText didnotqualify;
	public SpriteText qualified;
	public SpriteText position;
	public UIScrollList scrollList;
	public Material red;
	public Material green;
	public Material you;
	public Material gray;
	public UIEndDragListItem[] dragItem;
	private bool awake = false;
	
	public override void Start() {
		// base.Start runs only if nothing has started yet, and the awake flag keeps Awake to one
		// run.
		if (!this.started) {
			base.Start();
		}
		if (!this.awake) {
			this.Awake();
		}
		Menu.GetText("ui_end_drag_qualify/click", (Time.time + 1f)).gameObject.SetActive(false);
	}
	
	public override void Awake() {
		if (this.awake) {
			return;
		}
		base.Awake();
		this.awake = true;
	}
	
   public override void OnUpdateLanguage() {
        Debug.LogWarning("UPDATE LANG 2");
        // Each call pairs the text found at that path with its default English string.
        Language.Update(Menu.GetText("ui_end_drag_qualify/qualified"), "QUALIFIED!");
        Language.Update(Menu.GetText("ui_end_drag_qualify/didnotqualify"), "DID NOT QUALIFY!");

        Language.Update(Menu.GetText("ui_end_drag_qualify/tap"), "TAP TO CONTINUE");
        Language.Update(Menu.GetText("ui_end_drag_qualify/click"), "CLICK TO CONTINUE");
	}
}
