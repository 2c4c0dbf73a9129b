/*
 * One store product row whose public fields are filled before Start, which then lays out its name,
 * icon, amount text and price. The product type picks the icon and layout. The currency type picks
 * the price display: 13 shows a store price string, 12 an in-game amount with an icon, and -1 a
 * localized text. Clicks reach the store manager only while the active flag is set.
 */
using UnityEngine;

public class NGUIStore_ProductPack : MonoBehaviour {
	public bool _isActive;
	public int _index, _textNo, _productType, _productAmount, _productExtraAmount, _currencyType;
	public float _currencyAmount;
	public string _productID;
	
	private void Start () {
		SetName (_textNo);
		SetDescription (_productType, _productAmount, _productExtraAmount, _currencyType);
		SetPrice (_currencyType, _currencyAmount, _productID);
	}

	private void OnClick () {
		if (_isActive) {
			StoreManager.Instance.ProductPackButton (this);
		}
	}
	
	private void SetName (int textNo) {
		transform.Find ("name_Label").GetComponent<NGUILabel_Localization>().SetTextNo (textNo);
	}
	
	private void SetDescription (int productType, int productAmount, int productExtraAmount, int currencyType) {
		// Type 10 rows get a special background when the amount is -1 and a rare one when the
		// currency is -1; the amount test is checked first.
		if (productType == 10 && productAmount == -1) {
			transform.Find ("productPack_Background").GetComponent<UISprite>().spriteName = "store_product_special";
		} else if (productType == 10 && currencyType == -1) {
			transform.Find ("productPack_Background").GetComponent<UISprite>().spriteName = "store_product_rare";
		}
		
		transform.Find ("icon_Sprite").GetComponent<UISprite>().spriteName = Util.Other.FindSpriteName(productType);
				
		// icon_Sprite의 크기 조정 및 설명 단어 유무
		switch (productType) {
			// Types 12 and 0 raise the icon and place the description below it, types 1 to 5 and 9
			// set the icon lower and hide the description, and types 10 and 11 keep the prefab
			// layout.
			case 12: 
				transform.Find ("icon_Sprite").localPosition = new Vector2 (1.5f, 50);
				transform.Find ("description_Label").localPosition = new Vector2(0, -40);
			break;
				
			case 11: 
			break;
			case 10: 
			break;
				
			case  9: 
			case  5: 
			case  4: 
			case  3: 
			case  2: 
			case  1: transform.Find ("icon_Sprite").localPosition = new Vector2 (1.5f, 5); 
				transform.Find ("description_Label").gameObject.SetActive(false); 
			break;
				
			case  0:
				transform.Find ("icon_Sprite").localPosition = new Vector2 (1.5f, 50);
				transform.Find ("description_Label").localPosition = new Vector2(0, -40);
			break;
				
			default: Debug.Log ("Wrong Index: " + productType); break;
		}
		
		// 개수 표시
		if (productAmount > 0) {
			// For example, an amount of 125 with an extra of 15 shows 125, then +, then 15 on
			// three lines; an amount of 0 or less shows a localized text instead.
			if (_productExtraAmount > 0) { 
				transform.Find ("description_Label").GetComponent<NGUILabel_Localization>().SetText (productAmount + "\n+\n" + _productExtraAmount); 
			} else {
				transform.Find ("description_Label").GetComponent<NGUILabel_Localization>().SetText (productAmount.ToString());
			}
		} else {
			transform.Find ("description_Label").GetComponent<NGUILabel_Localization>().SetTextNo(40523);
		}
	}
	
	private void SetPrice (int currencyType, float currencyAmount, string productID) {
		// Real-money prices hide the currency icon and centre the label.
		if (currencyType == 13) {
			transform.Find ("price_Sprite").gameObject.SetActive(false);
			transform.Find ("price_Label").localPosition = new Vector2 (0, -135);
			// Uses the price from the in-app purchase service once it is initialized; otherwise it
			// shows the listed amount, so 4.99 becomes $4.99.
			if (BricksManager.Instance._UnityInApp.IsInitialized) {
				//$77.00
				string priceString = BricksManager.Instance._UnityInApp.ProductPrice (productID);
				transform.Find ("price_Label").GetComponent<NGUILabel_Localization>().SetText (priceString);
			} else {
				transform.Find ("price_Label").GetComponent<NGUILabel_Localization>().SetText ("$" + currencyAmount);
			}
		} else if (currencyType == 12) {
			// The icon and label move further apart as the amount gains digits: under 100, under
			// 1000, and 1000 or more.
			if (currencyAmount < 100) {
				transform.Find ("price_Sprite").localPosition = new Vector2 (-25, -135);
				transform.Find ("price_Label").localPosition = new Vector2 (25, -135);
			} else if (currencyAmount < 1000) {
				transform.Find ("price_Sprite").localPosition = new Vector2 (-30, -135);
				transform.Find ("price_Label").localPosition = new Vector2 (30, -135);
			} else {
				transform.Find ("price_Sprite").localPosition = new Vector2 (-42.5f, -135);
				transform.Find ("price_Label").localPosition = new Vector2 (27.5f, -135);			
			}
			// The F0 format drops the decimals, so 125 shows as 125.
			transform.Find ("price_Label").GetComponent<NGUILabel_Localization>().SetText (_currencyAmount.ToString ("F0"));
		} else if (currencyType == -1) {
			transform.Find ("price_Sprite").gameObject.SetActive(false);
			transform.Find ("price_Label").localPosition = new Vector2 (0, -135);
			transform.Find ("price_Label").GetComponent<NGUILabel_Localization>().SetTextNo (40522);
			
			// Also moves the icon down and hides the description, overriding the layout from
			// SetDescription because Start calls SetPrice after it.
			transform.Find ("icon_Sprite").localPosition = new Vector2(1.5f, 5);
			transform.Find ("description_Label").gameObject.SetActive(false);
		}
	}
}
