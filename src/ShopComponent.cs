/*
 * Drives one shop entry that shows either a coin pack priced in money or a player bought with
 * coins or cash. Each Create overload stores one table row and clears the other, and whichever row
 * is non-null later picks the path in OnClick_BtnConfirm. ToggleBtnSet shows one of the coin, cash
 * and owned buttons, based on the row and on ownership. A coin pack goes through an ask panel
 * whose action checks connectivity and billing before the store purchase starts. A player goes
 * through lock and coin checks before a team-member buy menu opens, and OnEndBuyingPlayerOnShop
 * refreshes the entry after a player purchase.
 */
using UnityEngine;
using System.Collections;
using ZaltaRix.SoccerKingLeague;
using Common = ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix;

public class ShopComponent : MonoBehaviour {
	GameObject _root_obj;
	Common.TableObject.TableGooglePurchase _table_google_purchase;
	Common.TableObject.TablePlayer _table_player;

	public UILabel _label_sub_title;

	public Transform _transform_item_image;
	public UITexture _texture_item_image;
	public UILabel _label_description;

	public Transform _transform_player_image;
	public UITexture _texture_player_image;

	public Transform _transform_btn_buy_with_coin;
	public UILabel _label_price_with_coin;

	public Transform _transform_btn_buy_with_cash;
	public UILabel _label_price_with_cash;

	public Transform _transform_btn_on_possession;
	public UILabel _label_btn_on_possession;

	public Transform _transform_event;
	public UILabel _label_event_price;

	public Transform _transform_lock_comp;
	public Transform _transform_block_curtain;
	public Transform _transform_unlock_condition;
	public UILabel _label_unlock_condition;

	/// <summary>
	/// Set while ShowUnlockCondition runs, so repeated taps do not start overlapping coroutines.
	/// </summary>
	bool _on_showing_unlock_condition = false;

	#region Create

	/// <summary>
	/// Clears _table_player so OnClick_BtnConfirm takes the coin path.
	/// </summary>
	public void Create( GameObject root_obj, Common.TableObject.TableGooglePurchase table_google_purchase ) {
		_root_obj = root_obj;
		_table_player = null;
		_table_google_purchase = table_google_purchase;
		_on_showing_unlock_condition = false;
		UpdateCoinShopComponent( table_google_purchase );
	}

	/// <summary>
	/// Clears _table_google_purchase so OnClick_BtnConfirm takes the player path.
	/// </summary>
	public void Create( GameObject root_obj, Common.TableObject.TablePlayer table_player ) {
		_root_obj = root_obj;
		_table_player = table_player;
		_table_google_purchase = null;
		UpdatePlayerShopComponent( table_player );
	}

	#endregion

	#region UpdateBtnSet

	/// <summary>
	/// A coin pack always shows only the cash button. A player who is owned and not on lease shows
	/// only the owned button; otherwise a positive coin price shows the coin button, and a zero or
	/// negative one shows the cash button. With both rows null, no button changes.
	/// </summary>
	void ToggleBtnSet( Common.TableObject.TablePlayer table_player, Common.TableObject.TableGooglePurchase table_google_purchase ) {
		if( table_google_purchase != null ) {
			ToggleButtonSet( false, true, false );
			return;
		}

		if( table_player != null ) {
			// A leased player counts as not owned, so that player still gets a buy button.
			bool on_possession = ( UISupportAgent.IsThisPlayerPossessed( table_player.player_id ) == true && UISupportAgent.IsThisPlayerOnLease( table_player.player_id ) == false );
			if( on_possession == true ) {
				ToggleButtonSet( false, false, true );
				return;
			}

			bool buy_with_coin = ( table_player.price_coin > 0 );
			ToggleButtonSet( buy_with_coin, !buy_with_coin, false );
		}
	}

	void ToggleButtonSet( bool buy_with_coin, bool buy_with_cash, bool on_possession ) {
		_transform_btn_buy_with_coin.gameObject.SetActive( buy_with_coin );
		_transform_btn_buy_with_cash.gameObject.SetActive( buy_with_cash );
		_transform_btn_on_possession.gameObject.SetActive( on_possession );
	}

	#endregion

	#region UpdateForCoinShopComponent

	public void UpdateCoinShopComponent( Common.TableObject.TableGooglePurchase table_google_purchase ) {
		_label_sub_title.text = LocalizeAgent.instance.GetTextForShop( table_google_purchase.name_id );

		// The item image and the player image share a slot; a coin pack shows the item one.
		_transform_item_image.gameObject.SetActive( true );
		_transform_player_image.gameObject.SetActive( false );

		_texture_item_image.mainTexture = UISupportAgent.LoadShopCoinIcon( table_google_purchase );
		_label_description.text = LocalizeAgent.instance.GetTextForShop( table_google_purchase.tooltip_id );

		ToggleBtnSet( null, table_google_purchase );

		_label_price_with_cash.text = UISupportAgent.GetMoneyPriceForShopCoinAsCountry( table_google_purchase );

		// In this path the lock, curtain and unlock condition are always hidden.
		_transform_lock_comp.gameObject.SetActive( false );
		_transform_block_curtain.gameObject.SetActive( false );
		_transform_unlock_condition.gameObject.SetActive( false );

		bool is_discount_event_active = false;
		ToggleEvent( is_discount_event_active );
		if( is_discount_event_active == true ) {
			UpdateEventPrice( 0 );
		}
	}

	void ToggleEvent( bool is_activate ) {
		_transform_event.gameObject.SetActive( is_activate );
	}

	void UpdateEventPrice( int event_price ) {
		_label_event_price.text = event_price.ToString();
	}

	void UpdateEventPrice( string event_price ) {
		_label_event_price.text = event_price;
	}

	#endregion

	#region UpdateForPlayerShopComponent

	public void UpdatePlayerShopComponent( Common.TableObject.TablePlayer table_player ) {
		_label_sub_title.text = LocalizeAgent.instance.GetTextForPlayer( table_player.name_id );

		_transform_item_image.gameObject.SetActive( false );
		_transform_player_image.gameObject.SetActive( true );
		_texture_player_image.mainTexture = UISupportAgent.LoadCharacterGameIcon( table_player );
		_label_description.text = LocalizeAgent.instance.GetTextForPlayer( table_player.tooltip_id );

		ToggleBtnSet( table_player, null );

		// Players with a coin price can be locked behind an unlock condition; cash-priced players
		// are never locked here and can get a discount.
		bool buy_with_coin = ( table_player.price_coin > 0 );
		if( buy_with_coin == true ) {
			_label_price_with_coin.text = table_player.price_coin.ToString( "n0" );

			bool is_locked = ( UISupportAgent.IsAbleToUnlockPlayer( table_player.player_id ) == false );
			_transform_lock_comp.gameObject.SetActive( is_locked );
			_transform_block_curtain.gameObject.SetActive( is_locked );
			// When locked, the unlock condition text is filled but stays hidden until
			// OnClick_BtnUnlockCondition shows it for a while.
			_transform_unlock_condition.gameObject.SetActive( false );
			if( is_locked == true ) {
				 _label_unlock_condition.text = LocalizeAgent.instance.GetTextForPlayer( table_player.unlock_text_id );
			}
		} else {
			_transform_lock_comp.gameObject.SetActive( false );
			_transform_block_curtain.gameObject.SetActive( false );
			_transform_unlock_condition.gameObject.SetActive( false );

			int nor_price = 0;
			int event_price = 0;
			// Korean uses price_kor, and every other language uses price_eng.
			nor_price = LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? table_player.price_kor : table_player.price_eng;
			bool dc_cond = UISupportAgent.IsBuyingPlayerDCCondition();
			if( dc_cond == true ) {
				// The discount halves the price with integer division, so 1990 gives 995 and 1995
				// gives 997.
				event_price = nor_price / 2;
			}
			// Korean prices are passed as stored, while others are scaled by 0.01, so a stored
			// 1990 becomes 19.9 before currency formatting.
			_label_price_with_cash.text = LocalizeAgent.instance.GetCurrencyForGlobalization( LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? nor_price : nor_price * 0.01f );
			ToggleEvent( dc_cond );
			if( dc_cond == true ) {
				UpdateEventPrice( LocalizeAgent.instance.GetCurrencyForGlobalization( LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ? event_price : event_price * 0.01f ) );
			}
		}
	}

	/// <summary>
	/// Every entry that receives this hides its discount badge, but only an entry showing the same
	/// player id re-evaluates its buttons from current ownership.
	/// </summary>
	public void OnEndBuyingPlayerOnShop( Common.TableObject.TablePlayer table_player ) {
		OnEndDiscount_BecauseOfFirstBuying();
		OnBoughtThisPlayer( table_player );
	}

	void OnEndDiscount_BecauseOfFirstBuying() {
		ToggleEvent( false );
	}

	void OnBoughtThisPlayer( Common.TableObject.TablePlayer table_player ) {
		// Coin pack entries have no player row and ignore the purchase.
		if( _table_player == null ) {
			return;
		}

		if( table_player.player_id != _table_player.player_id ) {
			return;
		}

		ToggleBtnSet( _table_player, null );
	}
	#endregion

	// Use this for initialization
	void Start () {
		_label_btn_on_possession.text = LocalizeAgent.instance.GetTextForUIText( Common.KeyTableEnum.ShopUIText_2690 );
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The player row is checked first, but Create sets only one of the two rows, so only one
	/// branch can apply.
	/// </summary>
	public void OnClick_BtnConfirm() {
		if( _table_player != null ) {
			OnClickBtnBuyThisPlayer();

		} else if( _table_google_purchase != null ) {
			OnClick_BuyCoin();
		}
	}

	#region Buy Coin

	public void OnClick_BuyCoin() {
		UISupportAgent.PlayNormalButtonSound();
		// The coin count in the ask text is base plus bonus, so 100 + 20 gives 120.
		int total_buy_coin = _table_google_purchase.shopitem_amount + _table_google_purchase.shopitem_amount_bonus;

		// OnBuyingCoin is passed as the panel's action, so the purchase checks run from the ask
		// panel rather than from this tap.
		AskPanelBuySomethingFromShop ask_panel_buy_something = new AskPanelBuySomethingFromShop( LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2131 ), string.Format( LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.CommonUIText_2267 ), UISupportAgent.GetMoneyPriceForShopCoinAsCountry( _table_google_purchase ), total_buy_coin.ToString( "n0" ) ), ShopType.Coin, _table_google_purchase.google_purchase_id, OnBuyingCoin );
		GlobalUIAgent.instance.ShopOpened( ShopType.Coin );
		GlobalUIAgent.instance.SetShopSelected( _table_google_purchase.google_purchase_id );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_AskPanel, MenuStyle.Floating );
		Messenger<AskPanelBuySomethingFromShop>.Broadcast( "ask_buying_from_shop", ask_panel_buy_something );
	}

	void OnBuyingCoin( int shop_id ) {
		// Play time is updated before the checks, so it is updated even when a check fails.
		GlobalUIAgent.instance.UpdateAppPlayedTime();

		// 인터넷 연결 확인
		if( GooglePlayAgent.IsInternetConnected() == false ) {
			// Each failed check shows a one-button box with an empty close action and stops; the
			// first two checks share the same message text.
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2219 ) );
			return;
		}

		// 구글 플레이 서버 접속 확인
		if( GooglePlayAgent.IsConnectedToGooglePlay() == false ) {
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2219 ) );
			return;
		}

		// 인앱빌링 가능 확인
		if( GooglePlayAgent.IsEnableToUseInAppBilling() == false ) {
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2220 ) );
			return;
		}

		// The purchase id is mapped to a store product and bought only after all three checks
		// pass.
		InAppProduct product = UISupportAgent.GetInAppProductEnumForBuyingCoin( _table_google_purchase.google_purchase_id );
		GooglePlayAgent.BuyProduct( product );
	}

	void OnSuccessBuyingCoin() {
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_SuccessBuyingFromShop, MenuStyle.Floating );

		UISupportAgent.OnBuyCoin( _table_google_purchase );
	}

	#endregion

	#region TeamMember Buying

	/// <summary>
	/// CanBuyThisPlayer shows its own messages when it refuses; on success, the buy menu reads the
	/// member type and id set on GlobalUIAgent just before it opens.
	/// </summary>
	public void OnClickBtnBuyThisPlayer() {
		Common.TableObject.TablePlayer table_player = _table_player;
		if( CanBuyThisPlayer( table_player ) == false ) {
			return;
		}

		UISupportAgent.PlayNormalButtonSound();

		bool buy_coin, buy_cash;
		int price = 0;
		UISupportAgent.GetFieldPlayerBuyingCondition( table_player, out buy_coin, out buy_cash, out price );

		GlobalUIAgent.instance.SetTeamMemberTypeToBuy( TeamMemeberType.Player );
		GlobalUIAgent.instance.SetTeamMemberIdToBuy( table_player.player_id );
		GlobalUIAgent.instance.OpenMenu( MenuType.Menu_BuyTeamMember, MenuStyle.Floating );
	}

	/// <summary>
	/// A locked player is refused with a message. A coin buy is allowed only with enough coins and
	/// otherwise gets a message, a cash buy is allowed with no further check, and when neither flag
	/// is set the result is false with no message.
	/// </summary>
	bool CanBuyThisPlayer( Common.TableObject.TablePlayer table_player ) {
		// 스테이지 클리어량으로 버이 조건 가능 체크
		if( UISupportAgent.IsThisPlayerLocked( table_player ) == true ) {
			GlobalUIAgent.instance.OpenMsgbox( delegate () {
				return;
			}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2222 ) );
			return false;
		}

		bool buy_cash, buy_coin;
		int price = 0;
		UISupportAgent.GetFieldPlayerBuyingCondition( table_player, out buy_coin, out buy_cash, out price );
		if( buy_coin == true ) {
			if( UISupportAgent.IsCoinEnough( price ) == true ) {
				return true;

			} else {
				GlobalUIAgent.instance.OpenMsgbox( delegate () {
					return;
				}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (int)Common.KeyTableEnum.AppUIText_2223 ) );
				return false;
			}

		} else if( buy_cash == true ) {
			return true;
		}

		return false;
	}

	void OnBuyingThisCharacter( Common.TableObject.TablePlayer table_player ) {
		if( table_player.player_id != _table_player.player_id ) {
			return;
		}
	}

	public void OnClick_BtnBoughtPlayer() {
		_root_obj.SendMessage( "OnDemandMoveToThisPlayer", _table_player.player_id );
	}

	public void OnClick_BtnUnlockCondition() {
		if( _on_showing_unlock_condition == false ) {
			// Shows the unlock condition for 1.5 seconds; taps during that time are ignored.
			StartCoroutine( ShowUnlockCondition( 1.5f ) );			
		} 
	}

	IEnumerator ShowUnlockCondition( float showing_time ) {
		_on_showing_unlock_condition = true;
		_transform_unlock_condition.gameObject.SetActive( true );
		// The flag is cleared only after the wait, so it stays set for the whole display.
		yield return new WaitForSeconds( showing_time );
		_transform_unlock_condition.gameObject.SetActive( false );
		_on_showing_unlock_condition = false;
	}
	#endregion
}
