/*
 * Lets the player pick an amount of cash, by buttons or slider, to turn into coin at
 * GameDefine.EXCHANGE_RATE_CASH_TO_GOLD, and then confirm. _cash_to_exchange is the shared state.
 * Each change keeps it between zero and the cash held, then refreshes both the board and the
 * slider. Confirming hands the amount to UISupportAgent.OnExchangeCashToCoin and swaps to the
 * success panel.
 */
using UnityEngine;

using ZaltaRix;

public class Menu_GoldExchange : MonoBehaviour
{
	public TweenScale _tween_ask_gold_exchange_panel = null;
	public Transform _transform_gold_exchange_panel = null;
	public UILabel _label_cash_amount = null;
	public UILabel _label_coin_amount = null;
	public UISlider _exchange_bar = null;
	public Transform _transform_success_exchange_panel = null;
	public UILabel _label_exchange_result = null;

	int _cash_to_exchange;

	public void OnActivateMenu()
	{
		PopUpPanel();
		// The amount is reset before the board and slider are drawn, so each opening starts at
		// zero.
		ResetValue();
		ToggleGoldExchangePanel(true);
		UpdateExchangeBoard();
		SetProgressBarToExchangeCash();
	}

	public void OnCloseMenu()
	{
		
	}

	void PopUpPanel()
	{
		_tween_ask_gold_exchange_panel.ResetToBeginning();
		_tween_ask_gold_exchange_panel.PlayForward();
	}

	void ResetValue()
	{
		_cash_to_exchange = 0;
	}
	
	void ToggleGoldExchangePanel(bool is_activate)
	{
		_transform_gold_exchange_panel.gameObject.SetActive(is_activate);
		_transform_success_exchange_panel.gameObject.SetActive(!is_activate);
	}
	
	void UpdateExchangeBoard()
	{
		_label_cash_amount.text = _cash_to_exchange.ToString("n0");
		_label_coin_amount.text = CalculateCoinToExpressBoard().ToString("n0");
	}
	
	int CalculateCoinToExpressBoard()
	{
		// The coin preview is the chosen cash times the exchange rate. The success text uses the
		// same product.
		return (_cash_to_exchange * GameDefine.EXCHANGE_RATE_CASH_TO_GOLD);
	}

	void SetProgressBarToExchangeCash()
	{
		// The slider shows the chosen share of all cash held. With zero cash the slider rests at
		// zero.
		int cash_held = UserDataManager.instance.account_data.cash;
		_exchange_bar.value = (cash_held > 0) ? (float)_cash_to_exchange / cash_held : 0f;
	}
	
	void UpdateSuccessExchangePanel()
	{
		_label_exchange_result.text = string.Format(LocalizeAgent.instance.GetTextForUIText(2140), (_cash_to_exchange * GameDefine.EXCHANGE_RATE_CASH_TO_GOLD));
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnClick_BtnConfirmExchange()
	{
		// A zero amount is ignored and the exchange panel stays open.
		if(_cash_to_exchange == 0)
		{
			return;
		}

		UISupportAgent.OnExchangeCashToCoin(_cash_to_exchange);

		ToggleGoldExchangePanel(false);
		UpdateSuccessExchangePanel();
	}
	
	public void OnClick_BtnCancealExchange()
	{
		ClosePanel();
	}
	
	public void OnClick_BtnClosePanel()
	{
		ClosePanel();
	}

	void ClosePanel()
	{
		GlobalUIAgent.instance.CloseMenu(gameObject);
	}

	public void OnClickBtnIncrease()
	{
		IncreaseExchangeAmount();
	}
	
	public void OnPressingBtnIncrease()
	{
		IncreaseExchangeAmount();
	}

	void IncreaseExchangeAmount()
	{
		int max_cash_possible = UserDataManager.instance.account_data.cash;

		if(max_cash_possible <= _cash_to_exchange)
		{
			return;
		}

		// Steps up by CASH_INCREASE_AMOUNT_AT_ONE_TIME. A step that would pass the cash held is
		// cut down to it, so the last step can be smaller.
		_cash_to_exchange += GameDefine.CASH_INCREASE_AMOUNT_AT_ONE_TIME;
		
		if(max_cash_possible <= _cash_to_exchange)
		{
			_cash_to_exchange = max_cash_possible;
		}
		
		UpdateExchangeBoard();

		SetProgressBarToExchangeCash();
	}

	public void OnClickBtnDecrease()
	{
		DecreaseExchangeAmount();
	}
	
	public void OnPressingBtnDecrease()
	{
		DecreaseExchangeAmount();
	}
	
	void DecreaseExchangeAmount()
	{
		if(0 >= _cash_to_exchange)
		{
			return;
		}
		
		// Steps down by the same amount, and a result at or below zero becomes exactly zero.
		_cash_to_exchange -= GameDefine.CASH_INCREASE_AMOUNT_AT_ONE_TIME;
		
		if(0 >= _cash_to_exchange)
		{
			_cash_to_exchange = 0;
		}
		
		UpdateExchangeBoard();

		SetProgressBarToExchangeCash();
	}

	public void OnProgressBarValueChanged()
	{
		// The slider's share of the cash held is rounded to a whole amount, so 0.3 of 7 gives 2.
		// The slider is then set back to 2/7 to match that amount.
		_cash_to_exchange = Mathf.RoundToInt(UserDataManager.instance.account_data.cash * _exchange_bar.value);

		UpdateExchangeBoard();

		SetProgressBarToExchangeCash();
	}
}
