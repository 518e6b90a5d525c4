/*
 * Scroller cell for one paint, wheel or board item. LoadData stores the item and draws its locked
 * or unlocked look. OnClick applies an unlocked item by posting ChangeColor, ChangeWheel or
 * ChangeBoard. A locked item opens an unlock prompt, naming BuyYes for coin payment and WatchBuyOk
 * for the ad route.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using NVUnitySDK;
using EnhancedUI.EnhancedScroller;

public class ItemBuyButton : EnhancedScrollerCellView
{
	public enum ItemType
	{
		wheel,
		paint,
		board,
	}

	public Image paintColor;
	public Image button;
	public Image carlock;
	public Text needmoney;
	public int nowLevel;
	public GDEItemData data;
	public ItemType type;

	private void Start ()
	{
	}

	/// <summary>
	/// type must be set first, because SetLock and SetUnLock branch on it.
	/// </summary>
	public void LoadData (GDEItemData ndata)
	{
		data = ndata;
		if (data.isunlock)
			SetUnLock ();
		else
			SetLock ();
	}

	public void OnClick ()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("Menu_Click01");
		if (data.isunlock) {
			ChangeData ();
		} else {
		
			if (type == ItemType.paint) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this paint?", data.unLockItem.coin.ToString(),"BuyYes", "WatchBuyOk");
			}
			if (type == ItemType.wheel) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this tyre?", data.unLockItem.coin.ToString(),"BuyYes", "WatchBuyOk");
			}
			if (type == ItemType.board) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this side rail?", data.unLockItem.coin.ToString(),"BuyYes", "WatchBuyOk");
			}
		}
	}
	
	/// <summary>
	/// The ad route unlocks without paying any coins.
	/// </summary>
	private void WatchBuyOk() {
		data.isunlock = true;
		SetUnLock ();
		ChangeData ();
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("Buy");
	}
	
	private void ChangeData ()
	{
		if (type == ItemType.paint) {
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
		}
		if (type == ItemType.wheel) {
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
		}
		if (type == ItemType.board) {
			NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
		}
	}

	#region BuyYes
	private void BuyYes ()
	{
		if (Main.CheckEnoughtMoney(data.unLockItem)) {
			Main.PayMoeny(data.unLockItem, true);
			data.isunlock = true;
			SetUnLock ();
			ChangeData ();
			return;
		} else {
			// If coins are short, the prompt offers GoShop and names OnClick as a further
			// callback.
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick");
		}
	}
	#endregion

	private void GoShop ()
	{
		GameWindowInterface.OpenWindow(GameWindow.Shop,false);
	}

	private void SetLock ()
	{
		// Multiplying by 0.5 halves alpha too, so (1,0.4,0.2,1) becomes (0.5,0.2,0.1,0.5) and
		// alpha is set back to 1.
		Color temp = data.paintcolor * 0.5f;
		if (type == ItemType.paint) {
			temp.a = 1;
			paintColor.color = temp;
		}
		if (type == ItemType.wheel) {
			temp = Color.white * 0.5f;
			temp.a = 1;
			paintColor.sprite = Resources.Load<Sprite> (UnlockTypePanel.GetIconPath (data));
			paintColor.SetNativeSize ();
		}
		if (type == ItemType.board) {
			temp = Color.white * 0.5f;
			temp.a = 1;
			paintColor.SetNativeSize ();
		}
		// Whatever the type, the button gets this half-grey tint.
		temp = Color.white * 0.5f;
		temp.a = 1;
		if(button)
			button.color = temp;
		carlock.gameObject.SetActive (true);
		needmoney.text = "" + data.unLockItem.coin;
	
	}

	private void SetUnLock ()
	{
		// Paint cells keep the item's color; wheel and board cells get a sprite and a white tint
		// instead.
		paintColor.color = data.paintcolor;
		if (type == ItemType.wheel) {
			paintColor.sprite = Resources.Load<Sprite> (UnlockTypePanel.GetIconPath (data));
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}
		if (type == ItemType.board) {
			paintColor.sprite = Resources.Load<Sprite> ("Icon/Installed");
			paintColor.SetNativeSize();
			paintColor.color = Color.white;
		}
		if(button)
			button.color = Color.white;
		carlock.gameObject.SetActive (false);
	}
}
