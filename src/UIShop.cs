/*
 * Runs the shop screen, where eight offers held in Main's shop arrays are bought and the player's
 * six gear slots, shown three at a time, are sold. InitUI rebuilds the labels and slots from those
 * static arrays, first letting CheckRestock decide whether CalcShopItems rerolls the offers. A
 * button press goes through ChooseBuyItem or ChooseSellItem, which record the picked index and
 * isBuying, and Choice then applies the purchase or sale to Main's arrays. firstRow picks slots
 * 0-2 or 3-5, added as an offset to each button index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : MonoBehaviour
{
	[SerializeField]
	private TMPro.TextMeshProUGUI textVendor;

	[SerializeField]
	private TMPro.TextMeshProUGUI textRestock;

	[SerializeField]
	private TMPro.TextMeshProUGUI tips;

	[SerializeField]
	private TMPro.TextMeshProUGUI upgradeText1;

	[SerializeField]
	private TMPro.TextMeshProUGUI upgradeText2;

	[SerializeField]
	private TMPro.TextMeshProUGUI equipInfoText;

	[SerializeField]
	private GameObject myUnlock;

	[SerializeField]
	private GameObject Dialog;

	[SerializeField]
	private TMPro.TextMeshProUGUI CashTxt;

	[SerializeField]
	private TMPro.TextMeshProUGUI YesTxt;

	[SerializeField]
	private TMPro.TextMeshProUGUI NoTxt;

	[SerializeField]
	private TMPro.TextMeshProUGUI Upgrade1Txt;

	[SerializeField]
	private TMPro.TextMeshProUGUI Upgrade2Txt;

	[SerializeField]
	private TMPro.TextMeshProUGUI sales;

	[SerializeField]
	private GameObject Upgrade;

	[SerializeField]
	private GameObject SwitchButton;

	[SerializeField]
	private GameObject SwitchButton2;

	[SerializeField]
	private RectTransform EtagerePos;

	/// <summary>
	/// Labels of the three visible gear slots, indexed by position in the row, not by gear slot
	/// number.
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshProUGUI[] equipPriceTags = new TMPro.TextMeshProUGUI[3];

	[SerializeField]
	private TMPro.TextMeshProUGUI[] equipDurability = new TMPro.TextMeshProUGUI[3];

	[SerializeField]
	private TMPro.TextMeshProUGUI[] equipLevel = new TMPro.TextMeshProUGUI[3];

	[SerializeField]
	private GameObject[] equipTag1 = new GameObject[3];

	[SerializeField]
	private GameObject[] equipTag2 = new GameObject[3];

	[SerializeField]
	private GameObject[] equipTag3 = new GameObject[3];

	private GameObject[,] equipTag = new GameObject[3, 3];

	[SerializeField]
	private TMPro.TextMeshProUGUI[] shopPriceTags = new TMPro.TextMeshProUGUI[8];

	[SerializeField]
	private TMPro.TextMeshProUGUI[] shopDurability = new TMPro.TextMeshProUGUI[8];

	[SerializeField]
	private TMPro.TextMeshProUGUI[] shopLevel = new TMPro.TextMeshProUGUI[8];

	[SerializeField]
	private GameObject[] shopTag1 = new GameObject[8];

	[SerializeField]
	private GameObject[] shopTag2 = new GameObject[8];

	[SerializeField]
	private GameObject[] shopTag3 = new GameObject[8];

	private GameObject[,] shopTag = new GameObject[8, 3];

	[SerializeField]
	private GameObject[] shopItem = new GameObject[8];

	[SerializeField]
	private GameObject[] equipItem = new GameObject[3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsFond1 = new GameObject[3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsFond2 = new GameObject[3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsFond3 = new GameObject[3];

	private GameObject[,] InfoMiniSlotsFond = new GameObject[3, 3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsRune1 = new GameObject[3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsRune2 = new GameObject[3];

	[SerializeField]
	private GameObject[] InfoMiniSlotsRune3 = new GameObject[3];

	private GameObject[,] InfoMiniSlotsRune = new GameObject[3, 3];

	[SerializeField]
	private GameObject[] InfoWeapon = new GameObject[3];

	[SerializeField]
	private GameObject[] Weapon = new GameObject[3];

	[SerializeField]
	private GameObject[] EquipHolder = new GameObject[3];

	/// <summary>
	/// True shows gear slots 0-2, false slots 3-5; SwitchRow toggles it and rebuilds the screen.
	/// </summary>
	public bool firstRow = true;

	/// <summary>
	/// Set by CheckRestock and read later in the same InitUI call to decide whether the offers are
	/// rerolled.
	/// </summary>
	private bool restock;

	/// <summary>
	/// Index into Main.tips of the shown tip; InitUI starts it at random and the tip buttons wrap
	/// it.
	/// </summary>
	private int tipNum;

	/// <summary>
	/// Tells Choice whether the open dialog confirms a purchase from ChooseBuyItem or a sale from
	/// ChooseSellItem.
	/// </summary>
	private bool isBuying = true;

	/// <summary>
	/// Zero-based offer index, 0 to 7, from the last ChooseBuyItem.
	/// </summary>
	private int buyItem;

	/// <summary>
	/// Zero-based position, 0 to 2, within the visible row; Choice adds the row offset to reach the
	/// gear slot.
	/// </summary>
	private int sellItem;

	/// <summary>
	/// Never assigned here, so it is null and DateTime.Parse falls back to the current culture.
	/// </summary>
	private IFormatProvider cultureInfoObject;

	private static UIShop _instance;

	/// <summary>
	/// Looked up in the scene on first use and cached; while no UIShop exists it stays null and the
	/// lookup repeats.
	/// </summary>
	public static UIShop Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<UIShop>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Builds the 2D lookups before any InitUI call reads them. equipTag and both InfoMiniSlots
	/// tables are [visible item, rune slot], built from one serialized array per item; shopTag is
	/// [offer, rune slot], built from one serialized array per rune slot, hence the swapped
	/// indices.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < 3; i++)
		{
			equipTag[0, i] = equipTag1[i];
			equipTag[1, i] = equipTag2[i];
			equipTag[2, i] = equipTag3[i];
			InfoMiniSlotsRune[0, i] = InfoMiniSlotsRune1[i];
			InfoMiniSlotsRune[1, i] = InfoMiniSlotsRune2[i];
			InfoMiniSlotsRune[2, i] = InfoMiniSlotsRune3[i];
			InfoMiniSlotsFond[0, i] = InfoMiniSlotsFond1[i];
			InfoMiniSlotsFond[1, i] = InfoMiniSlotsFond2[i];
			InfoMiniSlotsFond[2, i] = InfoMiniSlotsFond3[i];
		}
		for (int i = 0; i < 8; i++)
		{
			shopTag[i, 0] = shopTag1[i];
			shopTag[i, 1] = shopTag2[i];
			shopTag[i, 2] = shopTag3[i];
		}
	}

	/// <summary>
	/// Rebuilds the screen from Main's static arrays: texts, restock check, the eight offers and
	/// the visible gear row. SwitchRow calls it again after each row change, so every call also
	/// rolls a new random tip and rechecks the restock timer.
	/// </summary>
	public void InitUI()
	{
		Upgrade1Txt.text = Main.upgrateTXT[0];
		Upgrade2Txt.text = Main.upgrateTXT[1];
		EtagerePos.anchoredPosition = new Vector2(1250f, -270f);
		equipInfoText.text = string.Empty;
		YesTxt.text = Main.mainTXT[4];
		NoTxt.text = Main.mainTXT[5];
		upgradeText1.text = Main.upgrateTXT[0];
		upgradeText2.text = Main.upgrateTXT[1];
		if (Main.UpgradedGame)
		{
			SwitchButton.SetActive(value: true);
			SwitchButton2.SetActive(value: true);
		}
		else
		{
			SwitchButton.SetActive(value: false);
			SwitchButton2.SetActive(value: false);
		}
		myUnlock.SetActive(value: false);
		// Sets the restock flag that decides the reroll further down, and the countdown label.
		CheckRestock();
		CashTxt.text = "" + Main.TotalCash;
		sales.text = Main.shopTXT[7];
		// When none of the six slots holds gear and the player can't afford offer 0, that offer
		// becomes a sword priced at exactly the cash left, so a new player can always buy one. This
		// runs before CalcShopItems, so a restock in the same call replaces it.
		bool noGear = true;
		for (int i = 0; i < 6; i++)
		{
			if (Main.myEquipType[i] != (int)DC.equipType.None)
			{
				noGear = false;
			}
		}
		if (noGear && Main.TotalCash < Main.myEquipPriceShop[0])
		{
			Main.myEquipTypeShop[0] = (int)DC.equipType.Sword;
			Main.myEquipPriceShop[0] = Main.TotalCash;
		}
		if (restock)
		{
			CalcShopItems();
		}
		// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
		// tips.Length - 1.
		tipNum = UnityEngine.Random.Range(0, Main.tips.Length);
		tips.text = Main.tips[tipNum];
		Dialog.SetActive(value: false);
		textVendor.text = Main.shopTXT[0];
		// Gear index of the first visible slot: 0 for the first row, 3 for the second.
		int rowOffset = 0;
		if (!firstRow)
		{
			rowOffset = 3;
		}
		// Each offer's tag loop hides all three markers, then shows those below its rune-slot
		// count, so a count of 2 shows markers 0 and 1.
		for (int j = 0; j < 8; j++)
		{
			shopItem[j].GetComponent<Equipment>().ConvertEquip(j);
			for (int k = 0; k < 3; k++)
			{
				shopTag[j, k].SetActive(value: false);
				if (Main.nbrslotsShop[j] > k)
				{
					shopTag[j, k].SetActive(value: true);
				}
			}
			shopDurability[j].text = "" + Main.durabilityShop[j];
			shopLevel[j].text = Main.mainTXT[17] + Main.levelShop[j];
			shopPriceTags[j].text = "" + Main.myEquipPriceShop[j];
		}
		// myState is Forge while the visible gear items are converted and goes back to Shop
		// afterwards, the same bracket InitWeaponSlot uses; the offers above are converted before
		// this switch.
		DCManager.Instance.myState = DC.gameState.Forge;
		for (int l = 0; l < 3; l++)
		{
			equipItem[l].GetComponent<Equipment>().ConvertEquip(l + rowOffset);
			for (int m = 0; m < 3; m++)
			{
				equipTag[l, m].SetActive(value: false);
				if (Main.nbrslots[l + rowOffset] > m)
				{
					equipTag[l, m].SetActive(value: true);
				}
			}
			equipDurability[l].text = "" + Main.durability[l + rowOffset];
			// Written as a bare number here; InitWeaponSlot then rewrites level, durability and
			// price of occupied slots, adding the mainTXT[17] prefix to the level.
			equipLevel[l].text = "" + Main.level[l + rowOffset];
			equipPriceTags[l].text = "" + Main.myEquipPrice[l + rowOffset];
		}
		InitWeaponSlot();
		DCManager.Instance.myState = DC.gameState.Shop;
		if (Main.UpgradedGame)
		{
			Upgrade.SetActive(value: false);
		}
		else
		{
			Upgrade.SetActive(value: true);
		}
	}

	/// <summary>
	/// Rerolls all eight offers from PlayerLvl and saves them. hasShield records whether any offer
	/// rolled Shield, so the last offer can be forced to one.
	/// </summary>
	private void CalcShopItems()
	{
		bool hasShield = false;
		for (int i = 0; i < 8; i++)
		{
			// Int Random.Range excludes the top, so the kind is 1, 2 or 3.
			Main.myEquipTypeShop[i] = UnityEngine.Random.Range(1, 4);
			if (Main.myEquipTypeShop[i] == (int)DC.equipType.Shield)
			{
				hasShield = true;
			}
			// Subtypes open up with level: PlayerLvl 3 allows subtypes 0-3, and from PlayerLvl 14
			// on all fifteen, 0-14, are possible.
			int subtypeCount = Main.PlayerLvl + 1;
			if (subtypeCount > 15)
			{
				subtypeCount = 15;
			}
			Main.myEquipSubTypeShop[i] = UnityEngine.Random.Range(0, subtypeCount);
			Main.myEquipcolorShop[i] = UnityEngine.Random.Range(0, Main.colorEquip.Length);
			// Example at PlayerLvl 2 with subtype 1: 20, plus a roll from 2 to 19 (say 7), plus 5,
			// gives 32.
			Main.durabilityShop[i] = 10 * Main.PlayerLvl + UnityEngine.Random.Range(Main.PlayerLvl, 10 * Main.PlayerLvl) + Main.myEquipSubTypeShop[i] * 5;
			int runeSlots = UnityEngine.Random.Range(0, 4);
			// Price is 4 per durability point, plus 10% per rune slot and twice the subtype when
			// there is at least one slot, in integer math: durability 32 with 2 slots and subtype
			// 1 gives 128 + 25 + 2 = 155.
			int price = 4 * Main.durabilityShop[i];
			switch (runeSlots)
			{
			case 1:
				price = price + price * 10 / 100 + Main.myEquipSubTypeShop[i] * 2;
				break;
			case 2:
				price = price + price * 20 / 100 + Main.myEquipSubTypeShop[i] * 2;
				break;
			case 3:
				price = price + price * 30 / 100 + Main.myEquipSubTypeShop[i] * 2;
				break;
			}
			// The price is fixed before this cut, so a shield keeps the price of its full
			// durability: 32 drops to 6 but still costs 155.
			if (Main.myEquipTypeShop[i] == (int)DC.equipType.Shield)
			{
				Main.durabilityShop[i] /= 5;
			}
			Main.nbrslotsShop[i] = runeSlots;
			Main.myEquipPriceShop[i] = price;
			Main.levelShop[i] = Main.PlayerLvl;
			// Applies only when none of the eight offers rolled Shield, this one included. Its
			// durability is cut here because the shield cut above did not apply; its price and
			// subtype stay as rolled.
			if (i == 7 && !hasShield)
			{
				Main.myEquipTypeShop[i] = (int)DC.equipType.Shield;
				Main.durabilityShop[i] /= 5;
			}
		}
		// Persists the new offers; the restock stamp was already saved by CheckRestock.
		Save.PlayerPrefs();
	}

	private void CheckRestock()
	{
		// The stamp is saved with its date. One saved with ToLongTimeString, a time of day only,
		// parses onto today's date, so a later hour lies in the future, and the negative span
		// forces a restock. A zero price on offer 0 means no stock has been rolled yet.
		DateTime lastRestock = DateTime.Parse(Main.lastRestockShop, cultureInfoObject);
		double totalMinutes = (DateTime.Now - lastRestock).TotalMinutes;
		// Example: a stamp 12.7 minutes old keeps the stock and shows 60 - 12 = 48 min. A starter
		// sword offered at zero cash leaves offer 0 at price 0, so the next InitUI rerolls the
		// shop.
		if (totalMinutes > 60.0 || totalMinutes < 0.0 || Main.myEquipPriceShop[0] == 0)
		{
			restock = true;
			// Stored in the round-trip "o" format so the next parse gets back both date and time.
			Main.lastRestockShop = DateTime.Now.ToString("o");
			Save.PlayerPrefs();
			textRestock.text = Main.shopTXT[8] + "60 min";
		}
		else
		{
			restock = false;
			textRestock.text = Main.shopTXT[8] + (60 - (int)totalMinutes) + " min";
		}
	}

	/// <summary>
	/// Refreshes only the three visible gear slots: occupied ones get their panel, labels,
	/// converted item and rune minis, empty ones have panel and item hidden and their markers left
	/// as InitUI set them.
	/// </summary>
	private void InitWeaponSlot()
	{
		int rowOffset = 0;
		if (!firstRow)
		{
			rowOffset = 3;
		}
		for (int i = 0; i < 3; i++)
		{
			if (Main.myEquipType[i + rowOffset] != (int)DC.equipType.None)
			{
				InfoWeapon[i].SetActive(value: true);
				Weapon[i].SetActive(value: true);
				equipLevel[i].text = Main.mainTXT[17] + Main.level[i + rowOffset];
				equipDurability[i].text = "" + Main.durability[i + rowOffset];
				equipPriceTags[i].text = "" + Main.myEquipPrice[i + rowOffset];
				DCManager.Instance.myState = DC.gameState.Forge;
				equipItem[i].GetComponent<Equipment>().ConvertEquip(i + rowOffset);
				DCManager.Instance.myState = DC.gameState.Shop;
				for (int j = 0; j < 3; j++)
				{
					equipTag[i, j].SetActive(value: false);
					if (Main.nbrslots[i + rowOffset] > j)
					{
						equipTag[i, j].SetActive(value: true);
						// InfoMiniSlotsRune and InfoMiniSlotsFond both take the sprite for the
						// rune id stored in Main.slot; only the InfoMiniSlotsRune image is filled
						// by charge, e.g. slotPurcent 40 gives fillAmount 0.4.
						InfoMiniSlotsRune[i, j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
						InfoMiniSlotsFond[i, j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
						InfoMiniSlotsRune[i, j].GetComponent<Image>().fillAmount = Main.slotPurcent[i + rowOffset, j] / 100f;
					}
					else
					{
						equipTag[i, j].SetActive(value: false);
					}
				}
			}
			else
			{
				InfoWeapon[i].SetActive(value: false);
				Weapon[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Tips wrap in both directions: next from the last tip returns to 0, and previousTip from 0
	/// goes to the last.
	/// </summary>
	public void nextTip()
	{
		tipNum++;
		if (tipNum == Main.tips.Length)
		{
			tipNum = 0;
		}
		tips.text = Main.tips[tipNum];
	}

	public void previousTip()
	{
		tipNum--;
		if (tipNum == -1)
		{
			tipNum = Main.tips.Length - 1;
		}
		tips.text = Main.tips[tipNum];
	}

	/// <summary>
	/// Offer buttons pass 1-8; the zero-based index is kept for Choice, the dialog asks for the
	/// offer's price, and isBuying routes the answer to the purchase branch.
	/// </summary>
	public void ChooseBuyItem(int numItem)
	{
		numItem--;
		buyItem = numItem;
		AudioController.Play("MenuSelect");
		Dialog.SetActive(value: true);
		textVendor.text = Main.shopTXT[1] + Main.myEquipPriceShop[numItem] + "<size=150%><sprite=0><size=100%>?";
		isBuying = true;
		string typeTXT = string.Empty;
		string kindTXT = string.Empty;
		switch (Main.myEquipTypeShop[buyItem])
		{
		case (int)DC.equipType.Sword:
			typeTXT = Main.swordTXT[Main.myEquipSubTypeShop[buyItem]];
			kindTXT = Main.equipTXT[0];
			break;
		case (int)DC.equipType.Mace:
			typeTXT = Main.maceTXT[Main.myEquipSubTypeShop[buyItem]];
			kindTXT = Main.equipTXT[1];
			break;
		case (int)DC.equipType.Shield:
			typeTXT = Main.shieldTXT[Main.myEquipSubTypeShop[buyItem]];
			kindTXT = Main.equipTXT[2];
			break;
		}
		equipInfoText.text = typeTXT + " " + kindTXT;
		// Language 2 puts the kind before the subtype name.
		if (Main.Language == 2)
		{
			equipInfoText.text = kindTXT + " " + typeTXT;
		}
		// The 44-character test counts the plain name; longer names are shrunk to 80% with a
		// leading TextMeshPro size tag.
		if (equipInfoText.text.Length > 44)
		{
			equipInfoText.text = "<size=80%>" + equipInfoText.text;
		}
	}

	public void ChooseSellItem(int numItem)
	{
		// Buttons pass 1-3 within the visible row. sellItem stays row-relative and rowOffset is
		// added to it, while numItem itself is shifted by 3 further down.
		numItem--;
		sellItem = numItem;
		AudioController.Play("MenuSelect");
		string superTXT = string.Empty;
		string reinforcedTXT = string.Empty;
		string suffTXT = string.Empty;
		string typeTXT = string.Empty;
		string kindTXT = string.Empty;
		int rowOffset = 0;
		if (!firstRow)
		{
			rowOffset = 3;
		}
		// Name parts come only from fully charged rune slots (slotPurcent 100). Ids pair up as id
		// and id + 7 (1 and 8, 5 and 12) for the same part, and ids above 7 also add equipTXT[3].
		// When several slots set a part, the later slot wins: full runes 2 then 5 give
		// equipTXT[6].
		for (int i = 0; i < 3; i++)
		{
			if (Main.slot[sellItem + rowOffset, i] > 7 && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				superTXT = Main.equipTXT[3] + " ";
			}
			if ((Main.slot[sellItem + rowOffset, i] == 1 || Main.slot[sellItem + rowOffset, i] == 8) && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				reinforcedTXT = Main.equipTXT[4] + " ";
			}
			if (((Main.slot[sellItem + rowOffset, i] > 1 && Main.slot[sellItem + rowOffset, i] < 5) || (Main.slot[sellItem + rowOffset, i] > 8 && Main.slot[sellItem + rowOffset, i] < 12)) && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				suffTXT = Main.equipTXT[5] + " ";
			}
			if ((Main.slot[sellItem + rowOffset, i] == 5 || Main.slot[sellItem + rowOffset, i] == 12) && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				suffTXT = Main.equipTXT[6] + " ";
			}
			if ((Main.slot[sellItem + rowOffset, i] == 6 || Main.slot[sellItem + rowOffset, i] == 13) && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				suffTXT = Main.equipTXT[7] + " ";
			}
			if ((Main.slot[sellItem + rowOffset, i] == 7 || Main.slot[sellItem + rowOffset, i] == 14) && Main.slotPurcent[sellItem + rowOffset, i] == 100)
			{
				suffTXT = Main.equipTXT[8] + " ";
			}
		}
		switch (Main.myEquipType[sellItem + rowOffset])
		{
		case (int)DC.equipType.Sword:
			typeTXT = Main.swordTXT[Main.myEquipSubType[sellItem + rowOffset]];
			kindTXT = Main.equipTXT[0];
			break;
		case (int)DC.equipType.Mace:
			typeTXT = Main.maceTXT[Main.myEquipSubType[sellItem + rowOffset]];
			kindTXT = Main.equipTXT[1];
			break;
		case (int)DC.equipType.Shield:
			typeTXT = Main.shieldTXT[Main.myEquipSubType[sellItem + rowOffset]];
			kindTXT = Main.equipTXT[2];
			// Replaced only when equipTXT[4] holds exactly this text, so other languages keep
			// their word.
			if (reinforcedTXT == "Renforcée ")
			{
				reinforcedTXT = "Renforcé ";
			}
			break;
		}
		equipInfoText.text = superTXT + reinforcedTXT + suffTXT + typeTXT + " " + kindTXT;
		if (Main.Language == 2)
		{
			// Language 2 order: prefix, kind, subtype name, then the suffix part and the
			// equipTXT[4] part.
			equipInfoText.text = superTXT + kindTXT + " " + typeTXT + " " + suffTXT + reinforcedTXT;
		}
		if (equipInfoText.text.Length > 44)
		{
			equipInfoText.text = "<size=80%>" + equipInfoText.text;
		}
		if (!firstRow)
		{
			numItem += 3;
		}
		isBuying = false;
		// While the game is not upgraded, the third button of either row opens the upgrade screen
		// instead of a sale, after the name has already been written. An empty slot opens no
		// dialog and shows shopTXT[6].
		if (sellItem == 2 && !Main.UpgradedGame)
		{
			DCManager.Instance.myState = DC.gameState.Upgrade;
			DCManager.Instance.initUI();
		}
		else if (Main.myEquipType[numItem] != (int)DC.equipType.None)
		{
			Dialog.SetActive(value: true);
			textVendor.text = Main.shopTXT[2] + Main.myEquipPrice[numItem] + "<size=150%><sprite=0><size=100%>?";
		}
		else
		{
			Dialog.SetActive(value: false);
			textVendor.text = Main.shopTXT[6];
		}
	}

	/// <summary>
	/// Answers the dialog opened by ChooseBuyItem or ChooseSellItem, picking the branch by isBuying
	/// and the item by buyItem or sellItem from that call. Cancelling leaves Main's arrays
	/// untouched.
	/// </summary>
	public void Choice(bool yes)
	{
		equipInfoText.text = string.Empty;
		int rowOffset = 0;
		if (!firstRow)
		{
			rowOffset = 3;
		}
		if (yes)
		{
			if (isBuying)
			{
				bool hasEmptySlot = false;
				// Without the upgrade only slots 0 and 1 can receive a purchase; with it all six
				// can.
				int buySlotCount = 2;
				int freeSlot = 0;
				if (Main.UpgradedGame)
				{
					buySlotCount = 6;
				}
				// Walks downward so freeSlot ends at the lowest empty slot: with slot 0 full and
				// slot 1 empty, freeSlot is 1.
				for (int gearSlot = buySlotCount - 1; gearSlot >= 0; gearSlot--)
				{
					if (Main.myEquipType[gearSlot] == (int)DC.equipType.None)
					{
						hasEmptySlot = true;
						freeSlot = gearSlot;
					}
				}
				if (hasEmptySlot)
				{
					if (Main.TotalCash >= Main.myEquipPriceShop[buyItem])
					{
						AudioController.Play("Coin");
						Main.TotalCash -= Main.myEquipPriceShop[buyItem];
						CashTxt.text = "" + Main.TotalCash;
						Dialog.SetActive(value: false);
						textVendor.text = Main.shopTXT[3];
						Main.myEquipType[freeSlot] = Main.myEquipTypeShop[buyItem];
						Main.myEquipSubType[freeSlot] = Main.myEquipSubTypeShop[buyItem];
						Main.durability[freeSlot] = Main.durabilityShop[buyItem];
						Main.nbrslots[freeSlot] = Main.nbrslotsShop[buyItem];
						// A bought item starts with every rune slot empty and at 0% charge.
						Main.slot[freeSlot, 0] = 0;
						Main.slot[freeSlot, 1] = 0;
						Main.slot[freeSlot, 2] = 0;
						Main.slotPurcent[freeSlot, 0] = 0;
						Main.slotPurcent[freeSlot, 1] = 0;
						Main.slotPurcent[freeSlot, 2] = 0;
						Main.level[freeSlot] = Main.levelShop[buyItem];
						// Resale value is half the paid price, rounded down: 155 becomes 77.
						Main.myEquipPrice[freeSlot] = Main.myEquipPriceShop[buyItem] / 2;
						Main.myEquipcolor[freeSlot] = Main.myEquipcolorShop[buyItem];
						Main.equiped[freeSlot] = false;
						// The new item is equipped only when nothing of its class is: Sword and
						// Mace share the weapon class, and every other kind goes through the
						// shield check.
						if (Main.myEquipType[freeSlot] == (int)DC.equipType.Sword || Main.myEquipType[freeSlot] == (int)DC.equipType.Mace)
						{
							bool noWeaponEquipped = true;
							for (int i = 0; i < 6; i++)
							{
								if (Main.equiped[i] && (Main.myEquipType[i] == (int)DC.equipType.Sword || Main.myEquipType[i] == (int)DC.equipType.Mace))
								{
									noWeaponEquipped = false;
								}
							}
							if (noWeaponEquipped)
							{
								Main.equiped[freeSlot] = true;
								Main.WeaponDurability = Main.durability[freeSlot];
								Main.typeWeapon = Main.myEquipType[freeSlot];
								Main.levelWeapon = Main.level[freeSlot];
							}
						}
						else
						{
							bool noShieldEquipped = true;
							for (int j = 0; j < 6; j++)
							{
								if (Main.equiped[j] && Main.myEquipType[j] == (int)DC.equipType.Shield)
								{
									noShieldEquipped = false;
								}
							}
							if (noShieldEquipped)
							{
								Main.equiped[freeSlot] = true;
								Main.ShieldDurability = Main.durability[freeSlot];
							}
						}
						// FirstBuy limits the unlock popup to the first purchase.
						if (!Main.FirstBuy)
						{
							Main.FirstBuy = true;
							ShowUnlock(1, 3);
						}
						DCManager.Instance.ChangeIconWeapon();
						Save.PlayerPrefs();
						// Only the visible row is redrawn, so an item bought into a slot of the
						// other row shows up after SwitchRow.
						InitWeaponSlot();
					}
					else
					{
						AudioController.Play("NotGood");
						Dialog.SetActive(value: false);
						textVendor.text = Main.shopTXT[4];
					}
				}
				else
				{
					AudioController.Play("NotGood");
					Dialog.SetActive(value: false);
					textVendor.text = Main.shopTXT[5];
				}
			}
			else
			{
				AudioController.Play("Coin");
				// Credits the stored resale price. An equipped sold item is unequipped, its type
				// set to None and the matching global durability zeroed.
				Main.TotalCash += Main.myEquipPrice[sellItem + rowOffset];
				CashTxt.text = "" + Main.TotalCash;
				Dialog.SetActive(value: false);
				textVendor.text = Main.shopTXT[3];
				if (Main.equiped[sellItem + rowOffset] && (Main.myEquipType[sellItem + rowOffset] == (int)DC.equipType.Sword || Main.myEquipType[sellItem + rowOffset] == (int)DC.equipType.Mace))
				{
					Main.WeaponDurability = 0;
					Main.equiped[sellItem + rowOffset] = false;
					Main.myEquipType[sellItem + rowOffset] = (int)DC.equipType.None;
				}
				if (Main.equiped[sellItem + rowOffset] && Main.myEquipType[sellItem + rowOffset] == (int)DC.equipType.Shield)
				{
					Main.ShieldDurability = 0;
					Main.equiped[sellItem + rowOffset] = false;
					Main.myEquipType[sellItem + rowOffset] = (int)DC.equipType.None;
				}
				// If no weapon stays equipped, the first owned unequipped weapon is marked equipped
				// and WeaponDurability is taken from it; shields get the same pass only in this
				// case.
				bool noneEquipped = true;
				for (int k = 0; k < 6; k++)
				{
					if (Main.equiped[k] && (Main.myEquipType[k] == (int)DC.equipType.Sword || Main.myEquipType[k] == (int)DC.equipType.Mace))
					{
						noneEquipped = false;
					}
				}
				if (noneEquipped)
				{
					for (int l = 0; l < 6; l++)
					{
						if (!Main.equiped[l] && (Main.myEquipType[l] == (int)DC.equipType.Sword || Main.myEquipType[l] == (int)DC.equipType.Mace))
						{
							Main.equiped[l] = true;
							Main.WeaponDurability = Main.durability[l];
							break;
						}
					}
					noneEquipped = true;
					for (int m = 0; m < 6; m++)
					{
						if (Main.equiped[m] && Main.myEquipType[m] == (int)DC.equipType.Shield)
						{
							noneEquipped = false;
						}
					}
					if (noneEquipped)
					{
						for (int n = 0; n < 6; n++)
						{
							if (!Main.equiped[n] && Main.myEquipType[n] == (int)DC.equipType.Shield)
							{
								Main.equiped[n] = true;
								Main.ShieldDurability = Main.durability[n];
								break;
							}
						}
					}
				}
				// Closes the gap using Main.equiped.Length as the slot count: each later slot
				// moves down one with all its fields, equipped flag included, and the last slot
				// becomes an empty level-1 slot. Selling slot 1 of six moves slots 2-5 to 1-4 and
				// clears slot 5.
				for (int gearSlot = sellItem + rowOffset; gearSlot < Main.equiped.Length - 1; gearSlot++)
				{
					Main.myEquipType[gearSlot] = Main.myEquipType[gearSlot + 1];
					Main.myEquipSubType[gearSlot] = Main.myEquipSubType[gearSlot + 1];
					Main.durability[gearSlot] = Main.durability[gearSlot + 1];
					Main.level[gearSlot] = Main.level[gearSlot + 1];
					Main.myEquipcolor[gearSlot] = Main.myEquipcolor[gearSlot + 1];
					Main.nbrslots[gearSlot] = Main.nbrslots[gearSlot + 1];
					Main.slot[gearSlot, 0] = Main.slot[gearSlot + 1, 0];
					Main.slot[gearSlot, 1] = Main.slot[gearSlot + 1, 1];
					Main.slot[gearSlot, 2] = Main.slot[gearSlot + 1, 2];
					Main.slotPurcent[gearSlot, 0] = Main.slotPurcent[gearSlot + 1, 0];
					Main.slotPurcent[gearSlot, 1] = Main.slotPurcent[gearSlot + 1, 1];
					Main.slotPurcent[gearSlot, 2] = Main.slotPurcent[gearSlot + 1, 2];
					Main.equiped[gearSlot] = Main.equiped[gearSlot + 1];
					Main.myEquipPrice[gearSlot] = Main.myEquipPrice[gearSlot + 1];
				}
				Main.myEquipType[Main.equiped.Length - 1] = (int)DC.equipType.None;
				Main.myEquipSubType[Main.equiped.Length - 1] = 0;
				Main.durability[Main.equiped.Length - 1] = 0;
				Main.level[Main.equiped.Length - 1] = 1;
				Main.myEquipcolor[Main.equiped.Length - 1] = 0;
				Main.nbrslots[Main.equiped.Length - 1] = 0;
				Main.slot[Main.equiped.Length - 1, 0] = 0;
				Main.slot[Main.equiped.Length - 1, 1] = 0;
				Main.slot[Main.equiped.Length - 1, 2] = 0;
				Main.slotPurcent[Main.equiped.Length - 1, 0] = 0;
				Main.slotPurcent[Main.equiped.Length - 1, 1] = 0;
				Main.slotPurcent[Main.equiped.Length - 1, 2] = 0;
				Main.equiped[Main.equiped.Length - 1] = false;
				Main.myEquipPrice[Main.equiped.Length - 1] = 0;
				Save.PlayerPrefs();
				DCManager.Instance.ChangeIconWeapon();
				InitWeaponSlot();
			}
		}
		else
		{
			Dialog.SetActive(value: false);
			textVendor.text = Main.shopTXT[6];
			AudioController.Play("Cancel");
		}
	}

	/// <summary>
	/// Shows the unlock popup, filled by UnlockInfo from the given type and number; CloseUnlock
	/// hides it again.
	/// </summary>
	private void ShowUnlock(int unlockType, int unlockNum)
	{
		myUnlock.SetActive(value: true);
		myUnlock.GetComponent<UnlockInfo>().UpdateInfo(unlockType, unlockNum);
		AudioController.Play("Fanfare");
	}

	public void CloseUnlock()
	{
		myUnlock.SetActive(value: false);
	}

	/// <summary>
	/// Toggles the visible row and runs the full InitUI, which also rechecks the restock timer and
	/// may reroll the offers.
	/// </summary>
	public void SwitchRow()
	{
		AudioController.Play("Switch");
		if (firstRow)
		{
			firstRow = false;
		}
		else
		{
			firstRow = true;
		}
		InitUI();
	}
}
