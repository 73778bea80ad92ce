namespace DC
{
    // Kinds of tile in the dig grid. Hard is a wall, Item a pickup.
    public enum typeTile { Empty, Wood, Mineral, Hard, Mob, Item }

    // Monster kinds, in the order of mobTile[] and of the ingredient each one drops.
    public enum typeMob { Basic, Magic, Undead, Elemental, Dragon }

    public enum typePickup { Anvil, Chest, Bomb, IceBomb, LightBomb, Panel }

    // Ores a mineral drops, in the order of dropTiles[].
    public enum typeDrop { Iron, Copper, Silver, Gold, Mithril }

    // Recipe words are parsed into this enum and used as indexes: the order is fixed.
    public enum typeDropMob { Blood = 0, Mercury = 1, Ectoplasm = 2, Sulfur = 3, Tooth = 4 }

    // Empty is plain rock that drops nothing.
    public enum typeMineral { Empty = 0, Iron, Copper, Silver, Gold, Mithril }

    // Saved as ints: 0 is an empty inventory slot.
    public enum equipType { None = 0, Sword = 1, Mace = 2, Shield = 3 }

    public enum gameState { MainMenu, Home, Shop, Forge, Upgrade, Setting, Game, Pause, Score }

    // Sub types, in the order of the name tables.
    public enum sword { Simple, Crude, Orcish, Stiletto, Elvish, Glavius, Odachi, Scimitar, Large, Fine, Demonic, Sabre, Flame, Epic, Divine }

    public enum mace { Bludgeon, Hammer, Primitive, Blacksmith, Savage, Spiked, Shredder, Clerical, Noble, Winged, Crystal, Celestial, Dwarven, Demonic, Divine }

    public enum shield { Wooden, Ecu, Oval, Large, Viking, Celtic, Guard, Spiked, Night, Crusader, Hoplite, Eagle, Centurion, Knight, Royal }

    // Gem in a slot: 0 is no gem, then gemName's order (id = index + 1).
    public enum power { None = 0, Reinforce, DetectMob, DetectChest, DetectAnvil, Ice, Light, Fire, SuperReinforce, SuperDetectMob, SuperDetectChest, SuperDetectAnvil, SuperIce, SuperLight, SuperFire }
}
