using UnityEngine;

/// <summary>
/// Base of the tk2d buttons: a click on the tk2dUIItem of the same object runs Action().
/// </summary>
public abstract class AbstractButton : MonoBehaviour
{
	private const string ClickSound = "s_rightInteract1";

	private tk2dUIItem _uiItem;
	private BoxCollider _collider;

	public BoxCollider Collider
	{
		get {
			if (_collider == null)
				_collider = GetComponent<BoxCollider>();
			return _collider;
		}
	}

	private tk2dUIItem UIItem
	{
		get {
			if (_uiItem == null)
				_uiItem = GetComponent<tk2dUIItem>();
			return _uiItem;
		}
	}

	public void SetColliderState(bool state)
	{
		Collider.enabled = state;
	}

	protected virtual void Action()
	{
		SoundManager.PlaySound(ClickSound);
		ButtonAction();
	}

	protected abstract void ButtonAction();

	protected virtual void OnEnable()
	{
		UIItem.OnClick += Action;
	}

	protected virtual void OnDisable()
	{
		UIItem.OnClick -= Action;
	}
}
