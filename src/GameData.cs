/*
 * Boots the game from a scene-start object: Start keeps the object alive across scene loads, then
 * runs InitData, LoadResources and CalcDate before switching to the MainPage scene. InitData
 * starts the ad service, sets default time stamps, calls Load.PlayerPrefs, fills the equipment
 * tints and then calls CheckLanguage, which writes every recipe and UI string for the selected
 * language into static arrays on Main. LoadResources fills this class's static prefab and sprite
 * arrays from the Resources folder. CalcDate credits lives that came back while the game was
 * closed, one per 900 seconds, using Main.lastLostLife as it stands after InitData. All results
 * sit in static fields, so the scenes loaded afterwards read them without holding a reference to
 * this object.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Boot component for the first scene. Its Start is the only entry point here, and it calls the
/// other methods in a fixed order that CalcDate depends on.
/// </summary>
public class GameData : MonoBehaviour {

    /// <summary>
    /// Effect prefabs set by LoadResources; they stay null until that method has run.
    /// </summary>
    static public GameObject explode, explodeHigh;

	/// <summary>
	/// Passed as the format provider to DateTime.Parse in CalcDate when the stored life stamp is
	/// read back.
	/// </summary>
	private System.IFormatProvider cultureInfoObject;

		// Use this for initialization
		void Start () {	

		// Keeps this GameObject alive through the LoadLevel call below, which would otherwise
		// destroy it along with the boot scene.
		DontDestroyOnLoad(gameObject);			
		// InitData must come before CalcDate: it stamps Main.lastLostLife and calls
		// Load.PlayerPrefs, and CalcDate then parses that stamp and reads Main.Life and
		// Main.UpgradedGame.
		InitData();
		LoadResources();
		CalcDate();

			// The scene switch comes last, so MainPage starts with the texts, tints, prefabs and
			// life count already filled in.
			Application.LoadLevel("MainPage");
	}


	/// <summary>
	/// Sets defaults, then loads preferences, then builds tints and language text. The defaults are
	/// written before Load.PlayerPrefs, so they hold only where that call leaves the fields
	/// unchanged.
	/// </summary>
	public void InitData() {
		
		// The ad game id depends on the platform: Android takes the second value, and every other
		// platform keeps this first one.
		string gameId = "YOUR_IOS_ADS_GAME_ID";

		if(Application.platform == RuntimePlatform.Android)
			gameId = "YOUR_ANDROID_ADS_GAME_ID";
		
	 	// Initialization runs only where the ad service reports support. Otherwise a log line is
	 	// written and setup continues, so the game still boots without ads.
	 	if (Advertisement.isSupported) {
			Advertisement.Initialize (gameId);
		} else {
			Debug.Log("Platform not supported");
		}
		
		// Reset on every launch before preferences are read.
		Main.PaidGame = false;
		System.DateTime now = System.DateTime.Now;			
		// hourAgo is one hour in the past. A shop that has never restocked is therefore stamped an
		// hour back, and the hourly restock is already due.
		System.DateTime hourAgo = System.DateTime.Now.Add(new System.TimeSpan(-1,0,0));
		// Stamping the current time as the default means that, if no other value replaces it,
		// CalcDate finds an elapsed time near 0 and sets Main.newTimer near 900 (for example, 0
		// seconds elapsed gives 900).
		Main.lastLostLife = now.ToLongTimeString();

		// Only an unset restock stamp gets the hour-ago default. A value that is already present
		// is kept.
		if(Main.lastRestockShop==null){
			Main.lastRestockShop = hourAgo.ToLongTimeString ();
			}
		// A French system language selects 2, the French branch of CheckLanguage. Any other system
		// language leaves Main.Language as it was before this line.
		if(Application.systemLanguage==SystemLanguage.French)Main.Language=2;
		
		// Preferences load after the defaults above and before CheckLanguage, so the text is built
		// for Main.Language as it stands after this call.
		Load.PlayerPrefs ();

		// Fourteen tints fill indices 0 to 13, all with alpha 1. Color takes channels in the 0 to
		// 1 range. Main.colorEquip needs at least 14 slots, or one of these writes throws
		// IndexOutOfRangeException.
		Main.colorEquip [0] = Color.white;
		Main.colorEquip [1] = new Color (0.89f, 0.76f, 0.87f, 1);
		Main.colorEquip [2] = new Color (0.97f, 0.73f, 0.75f, 1);

		Main.colorEquip [3] = new Color (1, 0.52f, 0.51f, 1);
		Main.colorEquip [4] = new Color (1, 0.8f, 0.66f, 1);
		Main.colorEquip [5] = new Color (0.97f, 1, 0.61f, 1);

		Main.colorEquip [6] = new Color (0.85f, 0.95f, 0.64f, 1);
		Main.colorEquip [7] = new Color (0.75f, 0.95f, 0.84f, 1);
		Main.colorEquip [8] = new Color (0.84f, 0.95f, 0.89f, 1);

		Main.colorEquip [9] = new Color (0.71f, 0.87f, 0.92f, 1);
		Main.colorEquip [10] = new Color (1, 0.88f, 0.78f, 1);
		Main.colorEquip [11] = new Color (0.83f, 0.63f, 0.43f, 1);

		Main.colorEquip [12] = new Color (0.82f, 0.86f, 0.86f, 1);
		Main.colorEquip [13] = new Color (0.8f, 0.8f, 0.77f, 1);
		// Runs last, once Main.Language has its final value for this launch.
		CheckLanguage ();
		}

	/// <summary>
	/// Rewrites the recipes and then every UI string array for the current Main.Language. Because
	/// it overwrites whole arrays, it can be called again after a language change to swap all text
	/// at once. A language value other than 1 or 2 matches no case, so only the recipes are written
	/// and the text arrays keep whatever they held before.
	/// </summary>
	public void CheckLanguage()
	{
		// Each recipe is a '/'-separated list of count and ingredient-name pairs. For example,
		// "3/Mercury/3/Ectoplasm" splits into four parts: 3 Mercury and 3 Ectoplasm. Recipes are
		// set before the switch and do not depend on the language, so ingredient names stay in
		// English in both languages.
		Main.recepee [0] = "5/Blood";
		Main.recepee [1] = "5/Mercury";
		Main.recepee[2] = "5/Ectoplasm";
		Main.recepee[3] = "3/Mercury/3/Ectoplasm";
		Main.recepee [4] = "5/Blood/5/Mercury/3/Ectoplasm/2/Sulfur";
		Main.recepee [5] = "5/Blood/3/Mercury/5/Ectoplasm/2/Sulfur";
		Main.recepee[6]="10/Blood/5/Mercury/5/Ectoplasm/2/Sulfur";
		Main.recepee[7]="10/Blood/1/Tooth";
		Main.recepee[8]="10/Mercury/2/Tooth";
		Main.recepee[9]="10/Ectoplasm/2/Tooth";
		Main.recepee[10]="5/Mercury/5/Ectoplasm/2/Tooth";
		Main.recepee [11] = "10/Blood/10/Mercury/4/Sulfur/4/Tooth";
		Main.recepee[12]="10/Blood/10/Ectoplasm/4/Sulfur/4/Tooth";
		Main.recepee [13] = "10/Ectoplasm/10/Mercury/4/Sulfur/4/Tooth";
		
		// Both cases fill the same indices of the same arrays. Code that reads these arrays picks
		// entries by index, so a string added or moved in one case must be added or moved at the
		// same index in the other case.
		switch(Main.Language) {
			
		// English text. A "\n" inside a string puts a line break in the displayed text.
		case 1 :
			
			// Tips
			
			Main.tips[0]="Swords inflict 2 damage points on monsters\nand 1 point on blocks.";
			Main.tips[1]="Maces inflict 1 damage points on monsters\nand 2 point on blocks.";
			Main.tips[2]="Shields block all monsters' attack.";
			Main.tips[3]="Reaching new levels unlocks better equipment\nin the shop.";
			Main.tips[4]="A new level of difficulty is reached\nevery 30 meters.";
			Main.tips[5]="A weapon with a level inferior of\nthe monsters inflict half of its damages.";
			Main.tips[6]="The freeze blast can even destroy\nunbreakable walls.";
			Main.tips[7]="Pieces of equipment with slots can be upgraded\nin the forge.";
			Main.tips[8]="Forging the same gem on the same weapon\nor shield stacks its effect.";
			Main.tips[9]="Forging the same gem on a weapon\nand a shield does not stack its effect.";
			Main.tips[10]="Equip a sword if you need to collect\n more ingredients.";
			Main.tips[11]="Equip a mace if you want to dig\ndeeper but you better avoid monsters!";
			Main.tips[12]="Come check the shop regulary, there are\nnew items for sell every hour.";
			Main.tips[13]="Elementals and Dragons are more\nresistant than other monsters.";
			Main.tips[14]="Crafting a gem on an equipment raises\nits resale price by 10%.";
			Main.tips[15]="No more equipment, not enough money?\nRe-enter the shop for a reduced price sword.";
			Main.tips[16]="The finishing blow inflicted by a sword\nkills instantly.";
			
			// Shop
			
			Main.shopTXT[0]="Welcome to my\nhumble store!";
			// Entries ending in a space, like this one and "Restock in ", read as prefixes that
			// have a value appended after them.
			Main.shopTXT[1]="Buy for ";
			Main.shopTXT[2]="Sell for ";
			Main.shopTXT[3]="Thank you!";
			Main.shopTXT[4]="Not enough money!";
			Main.shopTXT[5]="No available space\nSell an item first.";
			Main.shopTXT[6]="Check\nour products.";
			Main.shopTXT[7]="Sales of the day";
			Main.shopTXT[8]="Restock in ";

			// UnlockTXT uses indices 0 to 12. Entries 2, 3 and 4 name the Shop, Forge and Home, in
			// the same order as the location sprites that LoadResources fills.
			Main.UnlockTXT[0]="New building!";
			Main.UnlockTXT[1]="New gem!";
			Main.UnlockTXT[2]="The Shop";
			Main.UnlockTXT[3]="The Forge";
			Main.UnlockTXT[4]="Home";
			Main.UnlockTXT[5]="Buy better equipment!\nNew items every hour.\n";
			Main.UnlockTXT[6]="Insert gems into your weapons and shields to gain new powers!";
			Main.UnlockTXT[7]="Change character and choose your equipment.";
			Main.UnlockTXT[8]="Reward :";
			Main.UnlockTXT[9]="Free cash!";
			Main.UnlockTXT[10]="The villagers take pity on you and grant you 100 gold coins!";
			Main.UnlockTXT[11]="Free ingredients";
			Main.UnlockTXT[12]="ingredients of each type to test in the Forge.";

			// Forge
			
			Main.forgeTXT[0]="Weapon or Shield missing.";
			// forgeTXT uses indices 0 to 11 and holds the forge messages and labels.
			Main.forgeTXT[1]="No slot available on this item.";
			Main.forgeTXT[2]="Pick a gem first.";
			Main.forgeTXT[3]="Lucky\nHit";
			Main.forgeTXT[4]="Crafted Gem : ";
			Main.forgeTXT[5]="Slot already crafted";
			Main.forgeTXT[6]="Not Enough Ingredients";
			Main.forgeTXT[7]="Hit the anvil to craft the gem.";
			Main.forgeTXT[8]="Choose a gem for this slot.";
			Main.forgeTXT[9]="Drag your equipment on the anvil.";
			Main.forgeTXT[10]="Empty";
			Main.forgeTXT[11]="Cost";

			// Main
			
			Main.mainTXT[0]="Home";
			Main.mainTXT[1]="Shop";
			Main.mainTXT[2]="Forge";
			Main.mainTXT[3]="Play";
			Main.mainTXT[4]="Yes";
			Main.mainTXT[5]="No";
			Main.mainTXT[6]="Best Depth: ";
			Main.mainTXT[7]="Equip?";
			Main.mainTXT[8]="LANGUAGE";
			Main.mainTXT[9]="EXTRA LIFE";
			Main.mainTXT[10]="Would you like to watch a\nvideo for an extra life?";
			Main.mainTXT[11]="Tutorial";
			Main.mainTXT[12]="Credits";
			Main.mainTXT[13]="NO CONNECTION";
			Main.mainTXT[14]="Cannot connect, please check your internet settings.";
			Main.mainTXT[15]="Level ";
			Main.mainTXT[16]="Weapon level\nToo Low!";
			Main.mainTXT[17]="Lvl ";
			
			// Purchase
			
			Main.upgrateTXT[0]="Upgrade your\ngame for 1.99$!";
			// upgrateTXT uses indices 0 to 4. Entries 0 and 2 carry the price and are replaced
			// just below on Android.
			Main.upgrateTXT[1]="- 10 lives\n- 4 extra slots\n- 1 extra character";
			Main.upgrateTXT[2]="Unlock all game features for only 1.99$!";
			Main.upgrateTXT[3]="- Maximum number of lives raised to 10!\n- 4 extra inventory slots\n- 1 extra character with autoloot";
			Main.upgrateTXT[4]="BUY";
			// On Android, this block runs after the dollar texts have been written, so the euro
			// wording replaces entries 0 and 2. Entries 1, 3 and 4 are shared by every platform.
			if(Application.platform == RuntimePlatform.Android){
				Main.upgrateTXT[0]="Upgrade your\ngame for 1.99E!";
				Main.upgrateTXT[2]="Unlock all game features for only 1.99 Euros!";
			}
			
			// Gem names
			
			Main.gemName[0]="Reinforce";
			// gemName uses indices 0 to 13. Entries 7 to 13 are the Super forms of entries 0 to 6
			// in the same order, so gem i+7 is the stronger form of gem i.
			Main.gemName[1]="Detect monsters";
			Main.gemName[2]="Detect chest";
			Main.gemName[3]="Detect anvil";
			Main.gemName[4]="Ice blast";
			Main.gemName[5]="Lightning";
			Main.gemName[6]="Fire blast";
			Main.gemName[7]="Super Reinforce";
			Main.gemName[8]="Super Detect monsters";
			Main.gemName[9]="Super Detect chest";
			Main.gemName[10]="Super Detect anvil";
			Main.gemName[11]="Super Ice blast";
			Main.gemName[12]="Super Lightning";
			Main.gemName[13]="Super Fire blast";
			
			// Gem Explanations
			
			Main.gemExplain[0]="+10% durability.";
			// gemExplain pairs with gemName by index. The Super entries give doubled figures, for
			// example 20% here and 40% at index 8.
			Main.gemExplain[1]="20% chance to detect monsters.";
			Main.gemExplain[2]="20% chance to detect chests.";
			Main.gemExplain[3]="20% chance to detect anvils.";
			Main.gemExplain[4]=" 5% chance to freeze blocks around you.";
			Main.gemExplain[5]=" 5% chance to zap 3 blocks below you.";
			Main.gemExplain[6]=" 5% chance to blast blocks around you.";
			Main.gemExplain[7]="+20% durability.";
			Main.gemExplain[8]="40% chance to detect monsters.";
			Main.gemExplain[9]="40% chance to detect chests.";
			Main.gemExplain[10]="40% chance to detect anvils";
			Main.gemExplain[11]="10% chance to freeze blocks around you.";
			Main.gemExplain[12]="10% chance to zap 3 blocks down you.";
			Main.gemExplain[13]="10% chance to blast blocks around you.";

			// Tutorial
			
			Main.tutorialTXT[0]="Welcome,\nyour adventure starts now.\n\nLet's dig!";
			// tutorialTXT uses indices 0 to 13. Entry 13 is the label for skipping the tutorial,
			// not a step of it.
			Main.tutorialTXT[1]="Tap this crate to start digging.";
			Main.tutorialTXT[2]="These blocks release various minerals once destroyed. Grab them for money.";
			Main.tutorialTXT[3]="Some mineral blocks need 2 taps to be destroyed.";
			Main.tutorialTXT[4]="These blocks require 2 taps to be destroyed.";
			Main.tutorialTXT[5]="Your weapon is damaged with every hit. Grab the anvil to repair it.";
			Main.tutorialTXT[6]="Beware of monsters that damage it more if you don't have a shield.";
			Main.tutorialTXT[7]="Look for treasure chests to get free gold nuggets.";
			Main.tutorialTXT[8]="The fire bomb destroys 2 rows of surrounding blocks.";
			Main.tutorialTXT[9]="The lightning bomb destroys 3 blocks underneath it.";
			Main.tutorialTXT[10]="The ice bomb destroys 1 row of surrounding blocks, even unbreakable blocks.";
			Main.tutorialTXT[11]="Your sword is broken!\n\nThe game ends when you can't dig fast enough to avoid being crushed.";
			Main.tutorialTXT[12]="Monsters drop ingredients that can be used to craft and improve your equipement.";
			Main.tutorialTXT[13]="Skip";
			
			// Equipement type names
			
			Main.equipTXT[0]="Sword";
			// Entries 0 to 2 name the equipment types. Entries 3 to 8 are modifiers whose order
			// follows the gem groups in gemName: Super, then Reinforce, Detect, Ice, Lightning and
			// Fire.
			Main.equipTXT[1]="Mace";
			Main.equipTXT[2]="Shield";
			Main.equipTXT[3]="Super";
			Main.equipTXT[4]="Reinforced";
			Main.equipTXT[5]="Detect";
			Main.equipTXT[6]="Icy";
			Main.equipTXT[7]="Electric";
			Main.equipTXT[8]="Exploding";
			
			// Sword names
			
			Main.swordTXT[0]="Simple";
			// swordTXT, maceTXT and shieldTXT each fill indices 0 to 14, so there are 15 names for
			// each equipment type.
			Main.swordTXT[1]="Crude";
			Main.swordTXT[2]="Orcish";
			Main.swordTXT[3]="Stiletto";
			Main.swordTXT[4]="Elvish";
			Main.swordTXT[5]="Glavius";
			Main.swordTXT[6]="Odachi";
			Main.swordTXT[7]="Scimitar";
			Main.swordTXT[8]="Large";
			Main.swordTXT[9]="Fine";
			Main.swordTXT[10]="Demonic";
			Main.swordTXT[11]="Sabre";
			Main.swordTXT[12]="Flame";
			Main.swordTXT[13]="Epic";
			Main.swordTXT[14]="Divine";
			
			// Mace names
			
			Main.maceTXT[0]="Bludgeon";
			Main.maceTXT[1]="Hammer";
			Main.maceTXT[2]="Primitive";
			Main.maceTXT[3]="Blacksmith";
			Main.maceTXT[4]="Savage";
			Main.maceTXT[5]="Spiked";
			Main.maceTXT[6]="Shredder";
			Main.maceTXT[7]="Clerical";
			Main.maceTXT[8]="Noble";
			Main.maceTXT[9]="Winged";
			Main.maceTXT[10]="Crystal";
			Main.maceTXT[11]="Celestial";
			Main.maceTXT[12]="Dwarven";
			Main.maceTXT[13]="Demonic";
			Main.maceTXT[14]="Divine";
			
			// Shield names
			
			Main.shieldTXT[0]="Wooden";
			Main.shieldTXT[1]="Ecu";
			Main.shieldTXT[2]="Oval";
			Main.shieldTXT[3]="Large";
			Main.shieldTXT[4]="Vicking";
			Main.shieldTXT[5]="Celtic";
			Main.shieldTXT[6]="Guard";
			Main.shieldTXT[7]="Spiked";
			Main.shieldTXT[8]="Night";
			Main.shieldTXT[9]="Crusader";
			Main.shieldTXT[10]="Hoplite";
			Main.shieldTXT[11]="Eagle";
			Main.shieldTXT[12]="Centurion";
			Main.shieldTXT[13]="Knight";
			Main.shieldTXT[14]="Royal";
			
			// Codex
			
			Main.codexTXT[0]="Equipment";
			// codexTXT uses indices 0 to 20. Entries 8, 9 and 12 hold the same text, since each
			// sits at its own position in the codex layout.
			Main.codexTXT[1]="SWORDS";
			Main.codexTXT[2]="2 damage points on monsters and 1 point on blocks, instant kill on finishing blow.";
			Main.codexTXT[3]="MACES";
			Main.codexTXT[4]="1 damage point on monsters and 2 points on blocks.";
			Main.codexTXT[5]="SHIELDS";
			Main.codexTXT[6]="Take hits that monsters would do to your weapon.";
			Main.codexTXT[7]="Blocks";
			Main.codexTXT[8]="Hit points";
			Main.codexTXT[9]="Hit points";
			Main.codexTXT[10]="Currency";
			Main.codexTXT[11]="Monsters";
			Main.codexTXT[12]="Hit points";
			Main.codexTXT[13]="Drop";
			Main.codexTXT[14]="Damages";
			Main.codexTXT[15]="A weapon with a level inferior to the monsters inflicts half its damage.";
			Main.codexTXT[16]="Characters";
			Main.codexTXT[17]="Ability";
			Main.codexTXT[18]="Warrior";
			Main.codexTXT[19]="Thief";
			Main.codexTXT[20]="Autoloot";

			// Purchase codex
			
			Main.purchaseTXT[0]="Purchasing product asychronously.\nYou can close this window.";
			// purchaseTXT uses indices 0 to 11. Entries 3, 5, 6 and 9 end with a separator so that
			// a status or a reason can be appended after them.
			Main.purchaseTXT[1]="Not purchasing product, either is not found or is not available for purchase";
			Main.purchaseTXT[2]="Can't connect, check your internet connection and restart the game.";
			Main.purchaseTXT[3]="Exception during purchase: ";
			Main.purchaseTXT[4]="Restore Purchases asychronously started.\nYou can close this window.";
			Main.purchaseTXT[5]="Restore Purchases final state: ";
			Main.purchaseTXT[6]="Not supported on this platform. Current = ";
			Main.purchaseTXT[7]="Process Purchase: PASS. Your game is now upgraded!";
			Main.purchaseTXT[8]="Purchase Failed.";
			Main.purchaseTXT[9]="Purchase Failure. Reason: ";
			Main.purchaseTXT[10]="Purchase";
			Main.purchaseTXT[11]="Restore Purchase";
			// Without this break, C# would refuse to compile the fall-through into case 2.
			break;
			
		// French text. It fills exactly the same indices as the English case, including the
		// Android price override.
		case 2:

			// Tips
			
			Main.tips[0]="Les épées infligent 2 points de dégâts\nsur les monstres et 1 sur les blocs.";
			// Strings keep their accented characters as written, so the UI font must be able to
			// display them.
			Main.tips[1]="Les maces infligent 1 points de dégats\nsur les monstres et 2 sur les blocs.";
			Main.tips[2]="Les boucliers bloquent toute attaque\nde monstres.";
			Main.tips[3]="Passer de niveau débloque de meilleurs\néquipements dans le magasin.";
			Main.tips[4]="Un nouveau niveau de difficulté est atteint\ntous les 30 mètres.";
			Main.tips[5]="Une arme de niveau inférieur aux monstres\ninflige la moitié de ses dégâts.";
			Main.tips[6]="L'explosion de glace peut même\ndémolir les murs incassables.";
			Main.tips[7]="Une pièce d'équipement avec des enchâssements\n peut être améliorée dans la forge.";
			Main.tips[8]="Forger une gemme plusieurs fois sur la même\narme ou bouclier cumule ses effets.";
			Main.tips[9]="Forger la même gemme sur une arme\net un bouclier ne cumule pas ses effets.";
			Main.tips[10]="Équipez-vous d'une épée si vous voulez\ncollecter plus d'ingrédients.";
			Main.tips[11]="Équipez-vous d'une mace si vous voulez creuser\nplus profond, mais évitez les monstres !";
			Main.tips[12]="Visitez régulièrement la boutique,\navec de nouveaux objets toutes les heures.";
			Main.tips[13]="Élémentaux et Dragons sont plus\nrésistants que les autres monstres.";
			Main.tips[14]="Forger une gemme sur un équipement augmente\n son prix de revente de 10%.";
			Main.tips[15]="Plus d'équipement ou assez d'argent ? Re-\nrentrez dans le magasin pour une épée à prix réduit.";
			Main.tips[16]="Le coup final infligé par une épée tue\ninstantément.";
			
			// Shop
			
			Main.shopTXT[0]="Bienvenue\ndans mon magasin !";
			Main.shopTXT[1]="Acheter pour ";
			Main.shopTXT[2]="Vendre pour ";
			Main.shopTXT[3]="Merci !";
			Main.shopTXT[4]="Pas assez d'argent !";
			Main.shopTXT[5]="Espace non disponible\nVendez d'abord un objet.";
			Main.shopTXT[6]="Regardez\n nos produits.";
			Main.shopTXT[7]="Ventes du jour";
			Main.shopTXT[8]="Nouvel arrivage dans ";

			Main.UnlockTXT[0]="Nouveau bâtiment !";
			Main.UnlockTXT[1]="Nouvelle gemme !";
			Main.UnlockTXT[2]="La Boutique";
			Main.UnlockTXT[3]="La Forge";
			Main.UnlockTXT[4]="Maison";
			Main.UnlockTXT[5]="Achetez un meilleur équipement !\nDes nouveautés toutes les heures.";
			Main.UnlockTXT[6]="Insérez des gemmes dans votre équipement pour gagner de nouveaux pouvoirs !";
			Main.UnlockTXT[7]="Changez de personnage et d'équipement.";
			Main.UnlockTXT[8]="Récompense :";
			Main.UnlockTXT[9]="Des sous !";
			Main.UnlockTXT[10]="Les villageois ont pitié de vous et vous offrent 100 pièces d'or !";
			Main.UnlockTXT[11]="Ingrédients gratuits";
			Main.UnlockTXT[12]="ingrédients de chaque type à tester dans la Forge.";

			// Forge
			
			Main.forgeTXT[0]="Arme ou Bouclier manquant.";
			Main.forgeTXT[1]="Pas d'emplacement sur cet objet.";
			Main.forgeTXT[2]="Choisissez d'abord une gemme.";
			Main.forgeTXT[3]="Coup de\nchance";
			Main.forgeTXT[4]="Gemme insérée : ";
			Main.forgeTXT[5]="Emplacement déja forgé";
			Main.forgeTXT[6]="Pas assez d'ingredients";
			Main.forgeTXT[7]="Frappez l'enclume pour forger.";
			Main.forgeTXT[8]="Choisissez une gemme pour ce trou.";
			Main.forgeTXT[9]="Déposez votre arme sur l'enclume.";
			Main.forgeTXT[10]="Vide";
			Main.forgeTXT[11]="Coût";

			// Main
			
			Main.mainTXT[0]="Maison";
			Main.mainTXT[1]="Boutique";
			Main.mainTXT[2]="Forge";
			Main.mainTXT[3]="Jouer";
			Main.mainTXT[4]="Oui";
			Main.mainTXT[5]="Non";
			Main.mainTXT[6]="Meilleur score: ";
			Main.mainTXT[7]="Équiper ?";
			Main.mainTXT[8]="LANGUE";
			Main.mainTXT[9]="VIE EN PLUS";
			Main.mainTXT[10]="Voulez-vous voir une\nvidéo pour une vie supplémentaire ?";
			Main.mainTXT[11]="Tutoriel";
			Main.mainTXT[12]="Crédits";
			Main.mainTXT[13]="PAS DE CONNEXION";
			Main.mainTXT[14]="Impossible de se connecter, veuillez vérifier vos paramètres internet.";
			Main.mainTXT[15]="Niveau ";
			Main.mainTXT[16]="Niveau de l'arme\nTrop bas !";
			Main.mainTXT[17]="Niv ";
			
			// Purchase
			
			Main.upgrateTXT[0]="Améliorez votre\njeu pour 1.99$ !";
			Main.upgrateTXT[1]="- 10 vies\n- 4 inventaires en plus\n- 1 perso en plus";
			Main.upgrateTXT[2]="Débloquez toutes les fonctions du jeu pour 1.99$ !";
			Main.upgrateTXT[3]="- Nombre maximum de vies augmenté à 10 !\n- 4 places d'inventaire en plus\n- 1 personnage en plus avec auto-ramassage";
			Main.upgrateTXT[4]="ACHAT";
			// As in the English case, this Android check runs after the dollar texts and replaces
			// only entries 0 and 2.
			if(Application.platform == RuntimePlatform.Android){
				Main.upgrateTXT[0]="Améliorez votre\njeu pour 1.99E!";
				Main.upgrateTXT[2]="Débloquez toutes les fonctions du jeu pour 1.99 Euros!";
			}
			
			// Gem names
			
			Main.gemName[0]="Renforcement";
			Main.gemName[1]="Détection monstre";
			Main.gemName[2]="Détection coffre";
			Main.gemName[3]="Détection enclume";
			Main.gemName[4]="Explosion de glace";
			Main.gemName[5]="Éclair";
			Main.gemName[6]="Explosion de feu";
			Main.gemName[7]="Super Renforcement";
			Main.gemName[8]="Super Détection monstre";
			Main.gemName[9]="Super Détection coffre";
			Main.gemName[10]="Super Détection enclume";
			Main.gemName[11]="Super Explosion de glace";
			Main.gemName[12]="Super Eclair";
			Main.gemName[13]="Super Explosion de feu";
			
			// Gem Explanations
			
			Main.gemExplain[0]="+10% de durabilité.";
			Main.gemExplain[1]="20% de chance de détecter les monstres.";
			Main.gemExplain[2]="20% de chance de détecter les coffres.";
			Main.gemExplain[3]="20% de chance de détecter les enclumes.";
			Main.gemExplain[4]=" 5% de chance de geler les blocs alentour.";
			Main.gemExplain[5]=" 5% de chance de zapper 3 blocs en-dessous de vous.";
			Main.gemExplain[6]=" 5% de chance d'exploser les blocs alentour.";
			Main.gemExplain[7]="+20% de durabilité";
			Main.gemExplain[8]="40% de chance de détecter les monstres.";
			Main.gemExplain[9]="40% de chance de détecter les coffres.";
			Main.gemExplain[10]="40% de chance de détecter les enclumes.";
			Main.gemExplain[11]="10% de chance de geler les blocs alentour.";
			Main.gemExplain[12]="10% de chance de zapper 3 blocs en-dessous de vous.";
			Main.gemExplain[13]="10% de chance d'exploser les blocs alentour.";

			// Tutorial
			
			Main.tutorialTXT[0]="Bienvenue,\nvoici le début de votre aventure.\n\nCreusons !";
			Main.tutorialTXT[1]="Tapez cette caisse pour commencer à creuser.";
			Main.tutorialTXT[2]="Ces blocs libèrent divers minerais une fois détruits. Récoltez-les pour de l'argent.";
			Main.tutorialTXT[3]="Certains blocs de minerais nécessitent 2 coups pour être détruits. ";
			Main.tutorialTXT[4]="Ces blocs nécessitent 2 coups pour être détruits.";
			Main.tutorialTXT[5]="Votre arme se détériore à chaque coup. Utilisez cette enclume pour la réparer.";
			Main.tutorialTXT[6]="Attention aux monstres qui l'endommagent plus si vous êtes sans bouclier.";
			Main.tutorialTXT[7]="Cherchez les coffres à trésor pour des pépites d'or gratuites.";
			Main.tutorialTXT[8]="La bombe de feu détruit 2 rangs de blocs autour d'elle.";
			Main.tutorialTXT[9]="La bombe éclair détruit 3 blocs en-dessous d'elle.";
			Main.tutorialTXT[10]="La bombe de glace détruit 1 rang de blocs autours d'elle, même les blocs incassables.";
			Main.tutorialTXT[11]="Votre épee est cassée !\n\nLe jeu se termine quand vous ne creusez plus assez vite pour éviter d'être écrasé.";
			Main.tutorialTXT[12]="Les monstres laissent des ingrédients qui peuvent être utilisés pour forger et améliorer votre équipement.";
			Main.tutorialTXT[13]="Passer";
			
			// Equipement type names
			
			Main.equipTXT[0]="Épée";
			Main.equipTXT[1]="Mace";
			Main.equipTXT[2]="Bouclier";
			Main.equipTXT[3]="Super";
			Main.equipTXT[4]="Renforcée";
			Main.equipTXT[5]="de Détection";
			Main.equipTXT[6]="de Glace";
			Main.equipTXT[7]="Électrique";
			Main.equipTXT[8]="d'Explosion";
			
			// Sword names
			
			Main.swordTXT[0]="Simple";
			Main.swordTXT[1]="Brute";
			Main.swordTXT[2]="Orc";
			Main.swordTXT[3]="Stiletto";
			Main.swordTXT[4]="Elfique";
			Main.swordTXT[5]="Glavius";
			Main.swordTXT[6]="Odachi";
			Main.swordTXT[7]="Cimeterre";
			Main.swordTXT[8]="Large";
			Main.swordTXT[9]="Fine";
			Main.swordTXT[10]="Démoniaque";
			Main.swordTXT[11]="Sabre";
			Main.swordTXT[12]="Enflamée";
			Main.swordTXT[13]="Épique";
			Main.swordTXT[14]="Divine";
			
			// Mace names
			
			Main.maceTXT[0]="Gourdin";
			Main.maceTXT[1]="Marteau";
			Main.maceTXT[2]="Primitive";
			Main.maceTXT[3]="de Forgeron";
			Main.maceTXT[4]="Sauvage";
			Main.maceTXT[5]="en Pointes";
			Main.maceTXT[6]="Déchiqueteuse";
			Main.maceTXT[7]="Cléricale";
			Main.maceTXT[8]="Noble";
			Main.maceTXT[9]="Ailée";
			Main.maceTXT[10]="de Crystal";
			Main.maceTXT[11]="Céleste";
			Main.maceTXT[12]="Naine";
			Main.maceTXT[13]="Démoniaque";
			Main.maceTXT[14]="Divine";
			
			// Shield names
			
			Main.shieldTXT[0]="de Bois";
			Main.shieldTXT[1]="Écu";
			Main.shieldTXT[2]="Ovale";
			Main.shieldTXT[3]="Large";
			Main.shieldTXT[4]="Vicking";
			Main.shieldTXT[5]="Celtique";
			Main.shieldTXT[6]="de Guarde";
			Main.shieldTXT[7]="en Pointes";
			Main.shieldTXT[8]="Nocturne";
			Main.shieldTXT[9]="Croisé";
			Main.shieldTXT[10]="Hoplite";
			Main.shieldTXT[11]="Aigle";
			Main.shieldTXT[12]="Centurion";
			Main.shieldTXT[13]="de Chevalier";
			Main.shieldTXT[14]="Royal";
			
			// Codex
			
			Main.codexTXT[0]="Équipement";
			Main.codexTXT[1]="ÉPÉES";
			Main.codexTXT[2]="2 points de dégâts sur les monstres et 1 sur les blocs. Le coup final tue instantanément.";
			Main.codexTXT[3]="MACES";
			Main.codexTXT[4]="1 point de dégât sur les monstres et 2 sur les blocs.";
			Main.codexTXT[5]="BOUCLIERS";
			Main.codexTXT[6]="Encaisse les coups que les monstres feraient à votre arme.";
			Main.codexTXT[7]="Blocs";
			Main.codexTXT[8]="Points de vie";
			Main.codexTXT[9]="Points de vie";
			Main.codexTXT[10]="Monnaie";
			Main.codexTXT[11]="Monstres";
			Main.codexTXT[12]="Points de vie";
			Main.codexTXT[13]="Objet";
			Main.codexTXT[14]="Dégâts";
			Main.codexTXT[15]="Une arme de niveau inférieur aux monstres inflige la moitié de ses dégats.";
			Main.codexTXT[16]="Personnages";
			Main.codexTXT[17]="Compétence";
			Main.codexTXT[18]="Guerrier";
			Main.codexTXT[19]="Voleuse";
			Main.codexTXT[20]="Auto- ramassage";

			// Purchase codex
			
			Main.purchaseTXT[0]="Achat asynchrone en cours.\nVous pouvez fermer cette fenêtre.";
			Main.purchaseTXT[1]="Produit non acheté, non trouvé ou non disponible à l'achat.";
			Main.purchaseTXT[2]="Pas de connection, vérifiez vos paramètres internet et relancez le jeu.";
			Main.purchaseTXT[3]="Exception durant l'achat : ";
			Main.purchaseTXT[4]="Restoration des achats asynchrones en cours.\nVous pouvez fermer cette fenêtre.";
			Main.purchaseTXT[5]="État de restoration des achats : ";
			Main.purchaseTXT[6]="Non supporté sur cette plateforme: ";
			Main.purchaseTXT[7]="Achat RÉUSSI. Votre jeu est maintenant amélioré !";
			Main.purchaseTXT[8]="Échec de l'achat.";
			Main.purchaseTXT[9]="Échec de l'achat. Raison : ";
			Main.purchaseTXT[10]="Achat";
			Main.purchaseTXT[11]="Restauration Achat";
			break;};
	}
		
		/// <summary>
		/// Credits the lives regained since the last stamp, at one life per 900 seconds, up to a
		/// cap of 5, or 10 when Main.UpgradedGame is set. When less than one full period has
		/// passed, it stores the seconds remaining in Main.newTimer instead.
		/// </summary>
		private void CalcDate()
		{
		// The normal life cap. The upgrade raises it to 10 on the next line.
		int maxLife=5;
		
		if(Main.UpgradedGame) maxLife=10;
		
		// With lives already at the cap, nothing is parsed: the stamp, the timer and Life are all
		// left as they are.
		if(Main.Life<maxLife) {
		
			// lastLostLife is held as a long-time string with no date part, so DateTime.Parse
			// reads it as that time on the current day. A time later in the day than now was
			// stamped the day before.
			System.DateTime lostAt = System.DateTime.Parse(Main.lastLostLife, cultureInfoObject);
			if(lostAt>System.DateTime.Now) lostAt=lostAt.AddDays(-1);
			// Because lostAt was moved back a day when needed, elapsed is never negative. For
			// example, a stamp of 23:50 read at 00:10 becomes 1,200 seconds.
			double elapsed = (System.DateTime.Now-lostAt).TotalSeconds;
			
			// Worked example: 2,000 seconds elapsed gives periods = 2.22, so (int)periods adds 2 lives.
			// 5,400 seconds gives 6, capped to maxLife.
			double periods=elapsed/900;
			// Less than one period: no life is added, and the countdown shows what is left. For
			// example, 300 seconds elapsed sets newTimer to 600.
			if(elapsed<900) {
				// The (int) cast drops the fraction. For example, 299.7 seconds elapsed gives 900
				// - 299 = 601.
				Main.newTimer=900-(int)elapsed;
			}else{
				// Capping periods only bounds the amount added. Life can still go past maxLife, so it
				// is clamped again below.
				if(periods>maxLife)periods=maxLife;
				
				// The cast truncates, so a partial period is not credited here. It is carried
				// forward by the stamp update on the next line.
				Main.Life+=(int)periods;
				// The stamp moves past the periods credited, so Timer does not credit them again.
				Main.lastLostLife = lostAt.AddSeconds(900*(int)periods).ToLongTimeString();
				
				// The clamp is needed because Life may already be close to the cap. For example,
				// Life 4 with a cap of 5 and 3 periods reaches 7, which is cut back to 5.
				if(Main.Life>maxLife) {
					Main.Life=maxLife;
					// The save runs only when this clamp applies. When Life stays under the cap,
					// the updated Life and stamp are not saved at this point.
					Save.PlayerPrefs();
				}
			}
		}
	}

		/// <summary>
		/// Fixed-size prefab tables that LoadResources fills slot by slot. The sizes here have to
		/// match the number of loads there, or an index write throws.
		/// </summary>
		static public GameObject[] woodTile = new GameObject[3];
		static public GameObject[] mineralTile = new GameObject [3];
		static public GameObject[] hardTile = new GameObject [3];		
		static public GameObject[] itemTile = new GameObject [6];
		static public GameObject[] mobTile = new GameObject [5];
		static public GameObject[] powerAnim = new GameObject [3];
	    static public GameObject[] debrisWood = new GameObject [3];
		static public GameObject[] debrisMineral = new GameObject [3];
		/// <summary>
		/// Single prefabs that LoadResources assigns. Like every field here, each stays null until
		/// that method runs.
		/// </summary>
		static public GameObject emptyTile, blockTile, deepBar, player, fondDungeon;
		/// <summary>
		/// Fifteen rune sprites: index 0 takes the "empty" sprite, and indices 1 to 14 take Rune1
		/// to Rune14.
		/// </summary>
		static public Sprite[] runes = new Sprite [15];
		static public Sprite[] location = new Sprite [3];
		static public Sprite[] rewards = new Sprite [2];
		/// <summary>
		/// These arrays are created by Resources.LoadAll, so their length comes from the contents
		/// of each sprite folder and not from a size declared here.
		/// </summary>
		static public Sprite[] maces, shields, swords;
		static public GameObject[] dropTiles = new GameObject [5];
		static public GameObject[] dropMobs = new GameObject [5];
		static public GameObject[] backDrop = new GameObject [10];
	/// <summary>
	/// Holds 20 effect prefabs, filled at indices 0 to 19 by LoadResources.
	/// </summary>
	static public GameObject[] particuleFX = new GameObject[20];

	/// <summary>
	/// Loads every prefab and sprite this class exposes, synchronously, during Start.
	/// Resources.Load takes a path under a Resources folder without the file extension. If nothing
	/// is found at that path, or the asset is not a GameObject, the "as GameObject" cast leaves
	/// that slot null.
	/// </summary>
	public static void LoadResources() {
		
			// woodTile, mineralTile and hardTile each take three variants, numbered 1 to 3 in
			// their file names and stored at indices 0 to 2.
			woodTile[0] = Resources.Load("Prefabs/Tiles/woodTile1") as GameObject;
		woodTile[1] = Resources.Load("Prefabs/Tiles/woodTile2")as GameObject;
		woodTile[2] = Resources.Load("Prefabs/Tiles/woodTile3") as GameObject;
		explode = Resources.Load("Prefabs/Effects/Explode") as GameObject;
		explodeHigh = Resources.Load("Prefabs/Effects/ExplodeHigh") as GameObject;
		// Debris prefabs come in sets of three for wood and for mineral blocks, the same count as
		// the matching tile arrays.
		debrisWood [0] = Resources.Load("Prefabs/Effects/DebrisW1") as GameObject;
		debrisWood [1] = Resources.Load ("Prefabs/Effects/DebrisW2") as GameObject;
		debrisWood [2] = Resources.Load ("Prefabs/Effects/DebrisW3") as GameObject;
		debrisMineral [0] = Resources.Load("Prefabs/Effects/DebrisM1") as GameObject;
		debrisMineral [1] = Resources.Load ("Prefabs/Effects/DebrisM2") as GameObject;
		debrisMineral [2] = Resources.Load ("Prefabs/Effects/DebrisM3") as GameObject;

			// Indices 0 to 5 hold the hit and explosion effects.
			particuleFX [0] = Resources.Load ("Prefabs/Effects/MobExplosion") as GameObject;
			particuleFX [1] = Resources.Load ("Prefabs/Effects/BigExplosion") as GameObject;
			particuleFX [2] = Resources.Load ("Prefabs/Effects/RepairWeapon") as GameObject;
			particuleFX [3] = Resources.Load ("Prefabs/Effects/GroundWoodHit") as GameObject;
			particuleFX [4] = Resources.Load ("Prefabs/Effects/GroundRockHit") as GameObject;
			particuleFX [5] = Resources.Load ("Prefabs/Effects/SparksHit") as GameObject;
			// Indices 6 to 10 hold the mineral pickup effects in the same order as dropTiles 0 to
			// 4 (Iron, Copper, Silver, Gold, Mithril), so the pickup effect for dropTiles[i] is
			// particuleFX[i + 6].
			particuleFX [6] = Resources.Load ("Prefabs/Effects/TakeIron") as GameObject;
			particuleFX [7] = Resources.Load ("Prefabs/Effects/TakeCopper") as GameObject;
			particuleFX [8] = Resources.Load ("Prefabs/Effects/TakeSilver") as GameObject;
			particuleFX [9] = Resources.Load ("Prefabs/Effects/TakeGold") as GameObject;
			particuleFX [10] = Resources.Load ("Prefabs/Effects/TakeMithril") as GameObject;
			// Indices 11 to 15 are the ingredient effects in DropMob.Effecto's order: Blood,
			// Ectoplasm, Mercury, Sulfur, Tooth.
			particuleFX [11] = Resources.Load ("Prefabs/Effects/TakeMBlood") as GameObject;
			particuleFX [12] = Resources.Load ("Prefabs/Effects/TakeMEctoplasm") as GameObject;
			particuleFX [13] = Resources.Load ("Prefabs/Effects/TakeMMercury") as GameObject;
			particuleFX [14] = Resources.Load ("Prefabs/Effects/TakeMSulfur") as GameObject;
			particuleFX [15] = Resources.Load ("Prefabs/Effects/TakeMTooth") as GameObject;

			// Indices 16 to 19 hold one-off effects, and index 19 fills the last slot of the
			// 20-entry array.
			particuleFX [16] = Resources.Load ("Prefabs/Effects/BloodHeavy") as GameObject;
			particuleFX [17] = Resources.Load ("Prefabs/Effects/Coins") as GameObject;
			particuleFX [18] = Resources.Load ("Prefabs/Effects/BigHitAnvil") as GameObject;
			particuleFX [19] = Resources.Load ("Prefabs/Effects/IceBreak") as GameObject;
			
			// Mineral tile prefabs use the same three-variant layout as the wood tiles.
			mineralTile[0] = Resources.Load("Prefabs/Tiles/mineralTile1") as GameObject;
		mineralTile[1] = Resources.Load("Prefabs/Tiles/mineralTile2")as GameObject;
		mineralTile[2] = Resources.Load("Prefabs/Tiles/mineralTile3") as GameObject;
		// Five monster tile prefabs, mob1 to mob5, stored at indices 0 to 4.
		mobTile[0] = Resources.Load("Prefabs/Tiles/mob1") as GameObject;
		mobTile[1] = Resources.Load("Prefabs/Tiles/mob2")as GameObject;
		mobTile[2] = Resources.Load("Prefabs/Tiles/mob3") as GameObject;
		mobTile[3] = Resources.Load("Prefabs/Tiles/mob4") as GameObject;
		mobTile[4] = Resources.Load("Prefabs/Tiles/mob5") as GameObject;
		// Six item tile prefabs, item1 to item6, stored at indices 0 to 5.
		itemTile[0] = Resources.Load("Prefabs/Tiles/item1") as GameObject;
		itemTile[1] = Resources.Load("Prefabs/Tiles/item2")as GameObject;
		itemTile[2] = Resources.Load("Prefabs/Tiles/item3") as GameObject;
		itemTile[3] = Resources.Load("Prefabs/Tiles/item4") as GameObject;
		itemTile[4] = Resources.Load("Prefabs/Tiles/item5") as GameObject;
		itemTile[5] = Resources.Load("Prefabs/Tiles/item6") as GameObject;
		// hardTile is loaded from the wallTile assets, three variants at indices 0 to 2.
		hardTile[0] = Resources.Load("Prefabs/Tiles/wallTile1") as GameObject;
		hardTile[1] = Resources.Load("Prefabs/Tiles/wallTile2")as GameObject;
		hardTile[2] = Resources.Load("Prefabs/Tiles/wallTile3") as GameObject;
		
		// Single tile and scene prefabs, each loaded from a fixed path.
		emptyTile = Resources.Load("Prefabs/Tiles/Empty") as GameObject;
		blockTile = Resources.Load("Prefabs/Tiles/Block") as GameObject;
		deepBar = Resources.Load("Prefabs/Tiles/DeepBar") as GameObject;
		player = Resources.Load("Prefabs/Player") as GameObject;
		fondDungeon = Resources.Load("Prefabs/fondDungeon") as GameObject;
		
		// LoadAll<Sprite> returns every sprite found under the folder. Any code that indexes
		// maces, shields or swords must stay within the lengths returned here.
		maces = Resources.LoadAll <Sprite> ("SpriteR/Equipement/Maces");
		shields = Resources.LoadAll <Sprite> ("SpriteR/Equipement/Shields");
		swords = Resources.LoadAll <Sprite> ("SpriteR/Equipement/Swords");
			
		runes[0] = Resources.Load <Sprite> ("SpriteR/empty");
		runes[1] = Resources.Load <Sprite> ("SpriteR/Rune1");
		runes[2] = Resources.Load <Sprite> ("SpriteR/Rune2");
		runes[3] = Resources.Load <Sprite> ("SpriteR/Rune3");
		runes[4] = Resources.Load <Sprite> ("SpriteR/Rune4");
		runes[5] = Resources.Load <Sprite> ("SpriteR/Rune5");
		runes[6] = Resources.Load <Sprite> ("SpriteR/Rune6");
		runes[7] = Resources.Load <Sprite> ("SpriteR/Rune7");
		runes[8] = Resources.Load <Sprite> ("SpriteR/Rune8");
		runes[9] = Resources.Load <Sprite> ("SpriteR/Rune9");
		runes[10] = Resources.Load <Sprite> ("SpriteR/Rune10");
		runes[11] = Resources.Load <Sprite> ("SpriteR/Rune11");
		runes[12] = Resources.Load <Sprite> ("SpriteR/Rune12");
		runes[13] = Resources.Load <Sprite> ("SpriteR/Rune13");
		runes[14] = Resources.Load <Sprite> ("SpriteR/Rune14");

		// The location order Shop, Forge, Home matches UnlockTXT entries 2 to 4, so location[i]
		// goes with UnlockTXT[i + 2].
		location[0] = Resources.Load <Sprite> ("SpriteR/Shop");
		location[1] = Resources.Load <Sprite> ("SpriteR/Forge");
		location[2] = Resources.Load <Sprite> ("SpriteR/Home");
		
		// Resources paths leave out the file extension, so ".fw" is part of the asset names
		// themselves.
		rewards[0] = Resources.Load <Sprite> ("SpriteR/RewardCash.fw");
		rewards[1] = Resources.Load <Sprite> ("SpriteR/RewardIngrediant.fw");
		
		// Ore drop prefabs in the order Iron, Copper, Silver, Gold, Mithril, the same order as the
		// pickup effects at particuleFX 6 to 10.
		dropTiles [0] = Resources.Load("Prefabs/Drops/dropIron") as GameObject;
		dropTiles [1] = Resources.Load("Prefabs/Drops/dropCopper") as GameObject;
		dropTiles [2] = Resources.Load("Prefabs/Drops/dropSilver") as GameObject;
		dropTiles [3] = Resources.Load("Prefabs/Drops/dropGold") as GameObject;
		dropTiles [4] = Resources.Load("Prefabs/Drops/dropMithril") as GameObject;
		// Ingredient drops in the order Blood, Mercury, Ectoplasm, Sulfur, Tooth. In particuleFX
		// 11 to 15, Ectoplasm comes before Mercury, so an index into dropMobs cannot be reused
		// unchanged as an offset into particuleFX.
		dropMobs [0] = Resources.Load("Prefabs/Drops/dropBlood") as GameObject;
		dropMobs [1] = Resources.Load("Prefabs/Drops/dropMercury") as GameObject;
		dropMobs [2] = Resources.Load("Prefabs/Drops/dropEctoplasm") as GameObject;
		dropMobs [3] = Resources.Load("Prefabs/Drops/dropSulfur") as GameObject;
		dropMobs [4] = Resources.Load("Prefabs/Drops/dropTooth") as GameObject;
		
		// Ten backdrop prefabs, Fond1 to Fond10, stored at indices 0 to 9.
		backDrop[0] = Resources.Load("Prefabs/Tiles/Fond1") as GameObject;
		backDrop[1] = Resources.Load("Prefabs/Tiles/Fond2") as GameObject;
		backDrop[2] = Resources.Load("Prefabs/Tiles/Fond3") as GameObject;
		backDrop[3] = Resources.Load("Prefabs/Tiles/Fond4") as GameObject;
		backDrop[4] = Resources.Load("Prefabs/Tiles/Fond5") as GameObject;
		backDrop[5] = Resources.Load("Prefabs/Tiles/Fond6") as GameObject;
		backDrop[6] = Resources.Load("Prefabs/Tiles/Fond7") as GameObject;
		backDrop[7] = Resources.Load("Prefabs/Tiles/Fond8") as GameObject;		
		backDrop[8] = Resources.Load("Prefabs/Tiles/Fond9") as GameObject;		
		backDrop[9] = Resources.Load("Prefabs/Tiles/Fond10") as GameObject;		

		// Power animations: index 0 is the ice blast, and indices 1 and 2 are the lightning blast
		// and its tip.
		powerAnim[0] = Resources.Load("Prefabs/IceBlast") as GameObject; 
		powerAnim[1] = Resources.Load("Prefabs/LightBlast") as GameObject;
		powerAnim[2] = Resources.Load("Prefabs/LightBlastTip") as GameObject;
	
	}
		
}
