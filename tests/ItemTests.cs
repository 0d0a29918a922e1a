// Inventory, equipment, shop, reinforce entry, training, coupons and button feedback.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using G = GlobalMember.Global;

/// <summary>
/// Drives the item screens end to end through the game's own components. Each test builds a scene
/// with the GameTest helpers and this class's builders, advances frames with UnityHost.Step, and
/// feeds taps through UnityHost.Click or Touch. It then asserts on the Global statics, sprites,
/// TextMesh labels and the PlayerPrefs JSON that the game saved. Screen builds one layout for the
/// item, shop and reinforce screens, so indexes such as panel child 4 (the action button) and grid
/// child 25 (the cursor) mean the same on all three. xUnit makes a new instance for each test, so
/// the scene fields hold only the running test's objects, and the base constructor resets the world
/// and globals first.
/// </summary>
public class ItemTests : GameTest
{
    /// <summary>
    /// Buttons reached through Touch_manager sit on this layer, and touchInputMask is set to this
    /// single bit so its raycasts hit only them.
    /// </summary>
    const int UiLayer = 5;

    /// <summary>
    /// Each entry is a separate Sprite instance, so Assert.Same can tell exactly which index a slot
    /// or icon shows.
    /// </summary>
    static Sprite[] Sprites(int n) { return Enumerable.Range(0, n).Select(_ => new Sprite()).ToArray(); }
    static readonly Sprite[] swords = Sprites(31), cloths = Sprites(31), accessories = Sprites(31), others = Sprites(20);

    static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }
    /// <summary>
    /// Walks child indexes from the root, so Child(screen, 1, 25) is the grid's cursor and
    /// Child(screen, 2, 4) is the action button.
    /// </summary>
    static GameObject Child(GameObject go, params int[] path)
    {
        Transform t = go.transform;
        foreach (int i in path) t = t.GetChild(i);
        return t.gameObject;
    }

    /// <summary>A number label (TextMesh + the given component) with its shadow child.</summary>
    static GameObject Label(string name, GameObject parent, Type component)
    {
        // The number label comes first, so Child(slot, 0) is always the level or count text of a
        // grid slot.
        GameObject label = Obj(name, parent, typeof(TextMesh), component);
        Obj("shadow", label, typeof(TextMesh), typeof(text_shadow));
        return label;
    }

    /// <summary>Tables and the Gm object of slot 0, tutorial done.</summary>
    static GameObject Start0()
    {
        // Tables must be loaded before the Gm object is created, because the Gm reads the item
        // tables for slot 0.
        LoadTables();
        GameObject gm = Gm();
        G.dorothyData.tutorial = 1;
        return gm;
    }

    /// <summary>An inventory screen: [0] tabs (4 tabs + cursor), [1] the 25-slot grid + cursor, [2] the info panel whose
    /// child 4 is the action button, [3] the shortage balloon.</summary>
    static GameObject Screen(string screenName, string button, params Type[] buttonComponents)
    {
        // Creation order fixes the child indexes: 0 tabs, 1 grid, 2 info panel, 3 shortage
        // balloon.
        GameObject screen = Obj(screenName);
        GameObject tabs = Obj("tabs", screen);
        GameObject grid = Obj("inven", screen);
        GameObject panel = Obj("infor", screen);
        Hidden("balloon", screen);

        // A role's position is its panel child index. Index 2 gets a SpriteRenderer, and index 4
        // also gets a collider and the components the screen passes in.
        string[] roles = { "name", "explain", "image", "spec", button, "spec_add", "spec_plus" };
        for (int i = 0; i < roles.Length; i++)
        {
            if (i == 2) Obj("image", panel, typeof(SpriteRenderer), typeof(item_infor));
            else if (i == 4) Obj(button, panel, new[] { typeof(TextMesh), typeof(BoxCollider2D), typeof(item_infor) }.Concat(buttonComponents).ToArray());
            else Obj(roles[i], panel, typeof(TextMesh), typeof(item_infor));
        }
        // The manager is attached last, once all seven panel children are already in place.
        panel.AddComponent<item_infor_manager>();

        for (int i = 0; i < 25; i++)
        {
            GameObject slot = Obj("slot" + i, grid, typeof(SpriteRenderer), typeof(BoxCollider2D));
            // The slots form a 5 by 5 grid, so slot 7 sits at (2, -1, 0). Because each slot has
            // its own position, a cursor position matches exactly one slot.
            slot.transform.localPosition = new Vector3(i % 5, -(i / 5), 0);
            Dorothy_inven inven = slot.AddComponent<Dorothy_inven>();
            // All 25 slots share the same sprite arrays, which lets an assertion name an item by
            // the array and index it expects.
            inven.Sword = swords; inven.cloth = cloths; inven.accessory = accessories; inven.other = others;
            inven._item_infor = panel;
            Label("num", slot, typeof(item_buildup));
        }
        // The cursor is created after the 25 slots, which makes it grid child 25.
        Obj("cursor", grid);
        grid.AddComponent<item_manager>();

        string[] tabNames = { "sword", "clothes", "accessary", "item" };
        for (int i = 0; i < 4; i++)
        {
            GameObject tab = Obj(tabNames[i], tabs);
            // The tabs lie in a row at y 3 with x from 0 to 3, and tab_cursor becomes tabs child
            // 4.
            tab.transform.localPosition = new Vector3(i, 3, 0);
            tab.AddComponent<BoxCollider2D>();
            Dorothy_inven_kind kind = tab.AddComponent<Dorothy_inven_kind>();
            kind._item_inven = grid;
            kind._item_infor = panel;
        }
        Obj("tab_cursor", tabs);
        return screen;
    }

    static GameObject Slot(GameObject screen, int i) { return Child(screen, 1, i); }
    static GameObject Panel(GameObject screen) { return Child(screen, 2); }

    // ----- inventory tabs, grid and detail -----

    [Fact]
    public void Inventory_tabs_list_owned_items_with_levels_and_a_tap_shows_the_detail()
    {
        // Katana is set on myWeapon and copied by load_data_trans. The grid then lists it as
        // weapon 3 at level 2.
        GameObject gm = Start0();
        G.myWeapon.Katana = 2;
        gm.GetComponent<item_data>().load_data_trans();
        GameObject screen = Screen("item", "equip");
        UnityHost.Step();

        // Weapon tab by default: slot 0 is weapon 0 with empty level text, slot 1 is weapon 3 with
        // "+2", and slot 2 is empty.
        Assert.Same(swords[0], Slot(screen, 0).GetComponent<SpriteRenderer>().sprite);
        Assert.Same(swords[3], Slot(screen, 1).GetComponent<SpriteRenderer>().sprite);
        Assert.Null(Slot(screen, 2).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("", Text(Child(Slot(screen, 0), 0)));
        Assert.Equal("+2", Text(Child(Slot(screen, 1), 0)));

        // Tapping the item tab (tab 3) moves the tab cursor onto it, swaps the grid to the others
        // sprites and hides the detail panel.
        UnityHost.Click(Child(screen, 0, 3));
        Assert.Equal(Child(screen, 0, 3).transform.localPosition, Child(screen, 0, 4).transform.localPosition);
        Assert.Same(others[0], Slot(screen, 0).GetComponent<SpriteRenderer>().sprite);
        Assert.Same(others[1], Slot(screen, 1).GetComponent<SpriteRenderer>().sprite);
        // The stone count shows as a bare "5", right-aligned, without the "+" used for levels.
        Assert.Equal("5", Text(Child(Slot(screen, 1), 0)));
        Assert.Equal(TextAnchor.MiddleRight, Child(Slot(screen, 1), 0).GetComponent<TextMesh>().anchor);
        Assert.False(Panel(screen).activeSelf);

        // Back on the weapon tab, tapping slot 1 moves the grid cursor to it and stores kind 0,
        // number 3 in Global.
        UnityHost.Click(Child(screen, 0, 0));
        UnityHost.Click(Slot(screen, 1));
        Assert.Equal(Slot(screen, 1).transform.localPosition, Child(screen, 1, 25).transform.localPosition);
        Assert.Equal((0, 3), (G.item_kind, G.item_num));
        // One more step lets the panel fill its texts from that selection.
        UnityHost.Step();
        GameObject panel = Panel(screen);
        Assert.Equal(G.weapon[3].Name, Text(Child(panel, 0)));
        // At level 2 the spec reads "9~13", the button shows etc_text[80] and spec_plus reads
        // "(+4)".
        Assert.Equal(G.etc_text[82] + " : 9~13\n", Text(Child(panel, 3)));
        Assert.Equal(G.etc_text[80], Text(Child(panel, 4)));
        Assert.Equal("(+4)", Text(Child(panel, 6)));
    }

    [Fact]
    public void Item_tab_always_lists_the_potion_but_a_stone_only_while_any_is_left()
    {
        GameObject gm = Start0();
        // With no stones but three potions, the potion stays in slot 0 and the stone entry drops
        // out.
        G.myItem.reinforce_stone = 0;
        G.myItem.potion = 3;
        GameObject screen = Screen("item", "equip");
        UnityHost.Step();
        UnityHost.Click(Child(screen, 0, 3));

        Assert.Same(others[0], Slot(screen, 0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("+3", Text(Child(Slot(screen, 0), 0)));
        // The next item, others[2], moves up into slot 1 where the stone would have been.
        Assert.Same(others[2], Slot(screen, 1).GetComponent<SpriteRenderer>().sprite);
        Assert.Null(Slot(screen, 2).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void Tapping_an_empty_slot_only_hides_the_detail()
    {
        Start0();
        GameObject screen = Screen("item", "equip");
        UnityHost.Step();
        // Slot 0 is selected first, which gives the cursor a position to compare against.
        UnityHost.Click(Slot(screen, 0));
        UnityHost.Step();
        Vector3 cursor = Child(screen, 1, 25).transform.localPosition;

        // Slot 7 (row 1, column 2) holds nothing. Tapping it hides the panel, leaves the cursor
        // where it was and never writes the name label.
        UnityHost.Click(Slot(screen, 7));
        Assert.False(Panel(screen).activeSelf);
        Assert.Equal(cursor, Child(screen, 1, 25).transform.localPosition);
        Assert.Null(Child(Panel(screen), 0).GetComponent<TextMesh>().text);
    }

    // ----- equip -----

    GameObject dorothy, manager, status, screen, equipButton;
    /// <summary>
    /// Read anew on each use, so it always refers to the current test's Dorothy.
    /// </summary>
    PlayerController Pc { get { return dorothy.GetComponent<PlayerController>(); } }

    /// <summary>Dorothy, the equip slots (icon, potion label, label), the status lines, the item screen whose button is
    /// "equip", and the Touch_manager that reads touches on the UI layer.</summary>
    void EquipScene()
    {
        // Dorothy loads the tables and creates the Gm herself, so only the tutorial flag needs
        // setting here.
        dorothy = Dorothy();
        G.dorothyData.tutorial = 1;
        status = Obj("status");
        // Status children in order: Atk 0, Def 1, Hp 2, Sp 3, Str 4, Dex 5.
        foreach (string line in new[] { "Atk", "Def", "Hp", "Sp", "Str", "Dex" }) Obj(line, status, typeof(TextMesh), typeof(my_status));
        // The manager starts hidden, so item_equip_manager wakes only when the manager is
        // activated, after all six slots exist.
        manager = Hidden("equip_manager");
        // Each slot holds icon 0, potion_lv 1 and lv 2. The assertions read slot 1 as the weapon,
        // slot 2 as clothes, and slots 3 and 4 as the first two accessory slots.
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = Obj("slot" + i, manager);
            slot.transform.localPosition = new Vector3(-6 + i, 3, 0);
            GameObject icon = Obj("icon", slot, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(my_equip));
            my_equip equip = icon.GetComponent<my_equip>();
            equip.Sword = swords; equip.cloth = cloths; equip.accessory = accessories; equip.other = others;
            equip._status = status.transform;
            Label("potion_lv", slot, typeof(item_buildup));
            Label("lv", slot, typeof(item_buildup));
        }
        manager.AddComponent<item_equip_manager>();
        manager.SetActive(true);

        screen = Screen("item", "equip", typeof(item_equip));
        equipButton = Child(Panel(screen), 4);
        // The button goes on the UI layer at (4, -3) so a touch raycast through Touch_manager
        // lands on it.
        equipButton.layer = UiLayer;
        equipButton.transform.localPosition = new Vector3(4, -3, 0);
        item_equip itemEquip = equipButton.GetComponent<item_equip>();
        itemEquip._status = status.transform;
        itemEquip._equip_manager = manager;

        Camera cam = MainCamera().GetComponent<Camera>();
        Touch_manager touch = Obj("touch_manager", null, typeof(Touch_manager)).GetComponent<Touch_manager>();
        touch.touchInputMask = 1 << UiLayer;
        touch._Maincamera = cam.transform;
        // Two steps so that every component created above has started before the test runs.
        UnityHost.Step(2);
    }

    /// <summary>Selects an item and taps the info panel's equip button, as the player does.</summary>
    void Equip(int kind, int num)
    {
        // Writes the selection straight into Global instead of tapping the grid. The panel is
        // activated because it holds the button, and equipping is expected to close it.
        G.item_kind = kind;
        G.item_num = num;
        Panel(screen).SetActive(true);
        UnityHost.Touch(equipButton, TouchPhase.Began);
        UnityHost.Step(2);
    }

    [Fact]
    public void Equipping_a_weapon_saves_it_raises_ATK_refreshes_the_status_and_shows_it_in_its_slot()
    {
        EquipScene();
        // Weapon 3 owned at level 2.
        G.myWeapon_int[3] = 2;

        Equip(0, 3);

        Assert.Contains("\"Weapon\":3", PlayerPrefs.GetString("equipdata_0"));
        // At level 2 the ATK is the weapon's base Atk + 4 + Str.
        Assert.Equal(G.weapon[3].Atk + 4 + G.dorothyData.Str, Pc.ATK);
        Assert.Equal(Pc.ATK.ToString(), Text(Child(status, 0)));
        Assert.False(Panel(screen).activeSelf);
        // The weapon slot shows the new icon, and its lv label (child 2) shows "+2".
        Assert.Same(swords[3], Child(manager, 1, 0).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("+2", Text(Child(manager, 1, 2)));
    }

    [Fact]
    public void Equipping_clothes_changes_defence_and_its_status_line()
    {
        EquipScene();
        G.myClothes_int[2] = 1;

        Equip(1, 2);

        Assert.Equal(G.clothes[2].Def + 2, Pc.Def);
        Assert.Equal((G.clothes[2].Def + 2).ToString(), Text(Child(status, 1)));
        Assert.Same(cloths[2], Child(manager, 2, 0).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void Three_accessories_at_most_a_worn_one_is_skipped_a_fourth_replaces_the_first_and_the_bar_follows()
    {
        EquipScene();
        // Accessories 4, 8 and 10 are marked owned at level 0.
        G.myAccessory_int[4] = G.myAccessory_int[8] = G.myAccessory_int[10] = 0;
        float hp = Pc.MaxHp;

        // Accessory 4 adds 20 MaxHp. The HP bar's background (child 1) is scaled on x to MaxHp /
        // 50, and the status line prints Hp/MaxHp with no decimals.
        Equip(2, 4);
        Assert.Equal(hp + 20, Pc.MaxHp);
        Assert.Equal(Pc.MaxHp / 50, GameObject.Find("hp_bar_manager").transform.GetChild(1).localScale.x, 4);
        Assert.Equal(string.Format("{0:0}/{1:0}", Pc.Hp, Pc.MaxHp), Text(Child(status, 2)));
        // Accessory_0 already holds 0, so 4 and 8 fill the next two slots, and equipping 4 again
        // leaves everything as it is.
        Equip(2, 8);
        Equip(2, 4);
        Assert.Equal((0, 4, 8), (G.myEquip.Accessory_0, G.myEquip.Accessory_1, G.myEquip.Accessory_2));

        // A fourth accessory, 10, replaces the one in Accessory_0 and keeps the other two.
        Equip(2, 10);
        Assert.Equal((10, 4, 8), (G.myEquip.Accessory_0, G.myEquip.Accessory_1, G.myEquip.Accessory_2));
        Assert.Same(accessories[10], Child(manager, 3, 0).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void Tapping_a_worn_accessory_takes_it_off_saves_and_redraws_the_status()
    {
        EquipScene();
        // Accessory_0 holds 0, so accessory 4 lands in Accessory_1, which is manager slot 4.
        G.myAccessory_int[4] = 0;
        Equip(2, 4);
        float withSerum = Pc.MaxHp;

        // Tapping the worn icon empties the slot. -1 marks it empty both in memory and in the
        // saved JSON.
        UnityHost.Click(Child(manager, 4, 0));
        UnityHost.Step();

        Assert.Equal(-1, G.myEquip.Accessory_1);
        Assert.Contains("\"Accessory_1\":-1", PlayerPrefs.GetString("equipdata_0"));
        Assert.Null(Child(manager, 4, 0).GetComponent<SpriteRenderer>().sprite);
        // Taking the accessory off removes exactly the 20 MaxHp that wearing it added.
        Assert.Equal(withSerum - 20, Pc.MaxHp);
        Assert.Equal(string.Format("{0:0}/{1:0}", Pc.Hp, Pc.MaxHp), Text(Child(status, 2)));
    }

    [Fact]
    public void Weapon_clothes_and_potion_slots_cannot_be_taken_off()
    {
        EquipScene();
        // Taps on the weapon icon and on slot 0's icon leave every equipped number and the weapon
        // sprite unchanged.
        UnityHost.Click(Child(manager, 1, 0));
        UnityHost.Click(Child(manager, 0, 0));
        UnityHost.Step();
        Assert.Equal((0, 0, 0), (G.myEquip.Weapon, G.myEquip.Potion, G.myEquip.Accessory_0));
        Assert.Same(swords[0], Child(manager, 1, 0).GetComponent<SpriteRenderer>().sprite);
    }

    // ----- shop -----

    GameObject shop, shopPanel, buy, warningBalloon;

    /// <summary>The shop screen (its grid lists the stock; the info panel's child 4 is the buy button) and the warning.</summary>
    void Shop(int soul)
    {
        // The buy button is panel child 4. It is wired to the Gm and the warning text, and Soul is
        // set before the scene's first step.
        Start0();
        shop = Screen("shop", "buy", typeof(item_buy));
        shopPanel = Panel(shop);
        buy = Child(shopPanel, 4);
        warningBalloon = Hidden("warning");
        Obj("text", warningBalloon, typeof(TextMesh), typeof(warning_text));
        item_buy itemBuy = buy.GetComponent<item_buy>();
        itemBuy._GM = GameObject.Find("Gm");
        itemBuy._warning_text = Child(warningBalloon, 0);
        G.dorothyData.Soul = soul;
        UnityHost.Step();
    }

    /// <summary>Taps a tab (0 weapons, 1 clothes, 2 accessories) and then a grid slot, as the player picks an item.</summary>
    void Pick(int tab, int slot) { UnityHost.Click(Child(shop, 0, tab)); UnityHost.Click(Slot(shop, slot)); }

    [Fact]
    public void Shop_lists_the_weapons_item_buy_saves_and_sells_a_tapped_unowned_one_for_its_price_marks_it_owned_and_saves()
    {
        Shop(200);
        // The weapon stock fills slots 0 to 8, ending with swords[24], so slot 9 is empty and the
        // grid shows no price labels.
        Assert.Same(swords[24], Slot(shop, 8).GetComponent<SpriteRenderer>().sprite);
        Assert.Null(Slot(shop, 9).GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("", Text(Child(Slot(shop, 0), 0)));
        Pick(0, 0);
        // The button shows the picked item's price. That item is weapon 1, as the ownership check
        // below shows.
        Assert.Equal("200", Text(buy));

        UnityHost.Click(buy);

        // 200 souls minus the price of 200 leaves 0. Weapon 1 becomes owned at level 0, and both
        // the weapon and soul data are saved. The regex accepts an optional space after the colon.
        Assert.Equal(0, G.dorothyData.Soul);
        Assert.Equal(0, G.myWeapon_int[1]);
        Assert.Matches("\"Rapier\": ?0", PlayerPrefs.GetString("weapondata_0"));
        Assert.Contains("\"Soul\":0", PlayerPrefs.GetString("dorothydata_0"));
        Assert.False(shopPanel.activeSelf);
        Assert.False(warningBalloon.activeSelf);
    }

    [Fact]
    public void Shop_warns_when_souls_are_short_and_then_when_the_item_is_owned()
    {
        // 899 souls are not enough for the accessory tab's first item, accessory 5. The purchase
        // is refused with warning_t[0], and the accessory stays at -1.
        Shop(899);
        Pick(2, 0);
        UnityHost.Click(buy);
        Assert.True(warningBalloon.activeSelf);
        Assert.Equal(G.warning_t[0], Text(Child(warningBalloon, 0)));
        Assert.Equal((899, -1), (G.dorothyData.Soul, G.myAccessory_int[5]));

        // The balloon is hidden again so that the next warning can be seen as a fresh activation.
        warningBalloon.SetActive(false);
        // Once clothes 2 is owned, it is listed first on the clothes tab, while cloths[1] appears
        // in none of the 25 slots.
        G.myClothes_int[2] = 0;
        Pick(1, 0);
        Assert.Same(cloths[2], Slot(shop, 0).GetComponent<SpriteRenderer>().sprite);
        Assert.DoesNotContain(Enumerable.Range(0, 25), i => Slot(shop, i).GetComponent<SpriteRenderer>().sprite == cloths[1]);
        // Buying an item already owned shows warning_t[1] and leaves the souls unchanged.
        UnityHost.Click(buy);
        Assert.Equal(G.warning_t[1], Text(Child(warningBalloon, 0)));
        Assert.Equal(899, G.dorothyData.Soul);
    }

    // ----- reinforce entry -----

    GameObject reinforceGame, reinforceButton;

    GameObject ReinforceScreen(int katanaLevel)
    {
        GameObject gm = Start0();
        // The level goes onto weapon 3, which is slot 1 on the weapon tab that ItemTests taps
        // below.
        G.myWeapon.Katana = katanaLevel;
        gm.GetComponent<item_data>().load_data_trans();
        GameObject reinforce = Screen("reinforce", "reinforce", typeof(item_reinforce));
        reinforceGame = Hidden("reinforce_game");
        GameObject cam = Obj("camera", null, typeof(AudioSource), typeof(Camera_init));
        // Three music clips. The reinforce game is expected to start the one at index 1.
        cam.GetComponent<Camera_init>().BGM = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        reinforceButton = Child(Panel(reinforce), 4);
        reinforceButton.GetComponent<item_reinforce>()._reinforce = reinforceGame;
        reinforceButton.GetComponent<item_reinforce>()._camera = cam;
        UnityHost.Step();
        // Selecting weapon 3 first gives the reinforce button an item to work on.
        UnityHost.Click(Slot(reinforce, 1));
        return reinforce;
    }

    [Fact]
    public void Reinforce_opens_with_level_plus_one_stones_and_plays_its_music()
    {
        // Level 4 needs 4 + 1 = 5 stones, which matches the five stones the item tab shows after
        // Start0, so the game opens.
        ReinforceScreen(4);
        UnityHost.Click(reinforceButton);

        Assert.True(reinforceGame.activeSelf);
        AudioSource music = GameObject.Find("camera").GetComponent<AudioSource>();
        Assert.Same(GameObject.Find("camera").GetComponent<Camera_init>().BGM[1], music.clip);
        Assert.True(music.isPlaying);
        // The button's parent, the info panel, closes when the game opens.
        Assert.False(reinforceButton.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void Reinforce_shows_the_shortage_balloon_without_enough_stones()
    {
        // Level 5 needs 6 stones, one more than the 5 held. The game stays hidden and the balloon
        // (screen child 3) shows instead.
        GameObject reinforce = ReinforceScreen(5);
        UnityHost.Click(reinforceButton);

        Assert.False(reinforceGame.activeSelf);
        Assert.True(Child(reinforce, 3).activeSelf);
        Assert.False(Panel(reinforce).activeSelf);
    }

    // ----- training -----

    GameObject statNum, soulCost, result, trainWarning;
    readonly string[] stats = { "Str", "Dex", "Helth", "Stamina" };

    void Training()
    {
        dorothy = Dorothy();
        statNum = Obj("stat_num");
        soulCost = Obj("soul_cost");
        GameObject labels = Obj("labels");
        foreach (string s in stats)
        {
            // For each stat, in stats order, one child goes under stat_num, one under soul_cost
            // and one under labels, so child 0 is always Str.
            Obj(s + "_P", statNum, typeof(TextMesh), typeof(training_stat_num));
            Obj(s + "_cost", soulCost, typeof(TextMesh), typeof(training_soul_cost));
            Obj(s, labels, typeof(TextMesh), typeof(Training_Stats));
        }
        result = Hidden("result", null, typeof(TextMesh), typeof(training_result));
        trainWarning = Hidden("warning");
        Obj("text", trainWarning, typeof(TextMesh), typeof(warning_text));
        foreach (string s in stats)
        {
            training_plus plus = Obj(s + "_plus", null, typeof(BoxCollider2D), typeof(training_plus)).GetComponent<training_plus>();
            plus._stat_num = statNum.transform;
            plus._soul_cost = soulCost.transform;
            plus._result = result;
            plus._GM = GameObject.Find("Gm");
            plus._warning_balloon = trainWarning;
            // The bar is the manager, the parent of the fill. Stamina uses the SP bar and every
            // other stat uses the HP bar.
            plus._bar = (s == "Stamina" ? Pc._sp_bar : Pc._hp_bar).transform.parent.gameObject;
        }
        // These values are set after Dorothy has started, so ATK, defence and HP/SP are recomputed
        // from them and refilled.
        G.dorothyData.Str = 3;
        G.dorothyData.Health = 2;
        G.dorothyData.Soul = 100;
        Pc.basis_atk_def_init();
        Pc.hp_sp_init(true);
        UnityHost.Step();
    }

    [Fact]
    public void Training_raises_a_stat_for_its_souls_and_refreshes_numbers_result_and_ATK()
    {
        Training();
        // The labels show display texts that differ from the object names, such as "Speed" for
        // Dex.
        Assert.Equal(new[] { "Atk", "Speed", "Helth", "Stamina" }, stats.Select(s => Text(GameObject.Find(s))));
        // At Str 3 the cost reads "- 17".
        Assert.Equal("3", Text(Child(statNum, 0)));
        Assert.Equal("- 17", Text(Child(soulCost, 0)));
        int atk = Pc.ATK;

        UnityHost.Click(GameObject.Find("Str_plus"));

        // 100 - 17 = 83 souls remain. At Str 4 the next cost is 20, and ATK rises by exactly 1.
        Assert.Equal((83, 4), (G.dorothyData.Soul, G.dorothyData.Str));
        Assert.Equal("4", Text(Child(statNum, 0)));
        Assert.Equal("- 20", Text(Child(soulCost, 0)));
        Assert.True(result.activeSelf);
        Assert.Equal(G.etc_text[82] + " + 1", Text(result));
        Assert.Equal(atk + 1, Pc.ATK);
        Assert.Contains("\"Str\":4", PlayerPrefs.GetString("dorothydata_0"));
    }

    [Fact]
    public void Health_training_adds_three_max_HP_and_refills_the_bar()
    {
        Training();
        float maxHp = Pc.MaxHp;

        UnityHost.Click(GameObject.Find("Helth_plus"));

        // Health 2 costs 14 souls (100 to 86). Max HP gains 3 and HP is refilled to the new
        // maximum.
        Assert.Equal((86, 3), (G.dorothyData.Soul, G.dorothyData.Health));
        Assert.Equal(maxHp + 3, Pc.MaxHp);
        Assert.Equal(Pc.MaxHp, Pc.Hp);
        Assert.Equal(G.etc_text[86] + " + 3", Text(result));
        Assert.Equal(-0.83f, result.transform.localPosition.y, 2);
    }

    [Fact]
    public void Training_refuses_when_souls_are_short_and_the_result_fades_away()
    {
        Training();
        // Dex 5 costs 24 souls, so 23 is one short and the training is refused with warning_t[0].
        G.dorothyData.Dex = 5;
        G.dorothyData.Soul = 23;

        UnityHost.Click(GameObject.Find("Dex_plus"));
        Assert.Equal((23, 5), (G.dorothyData.Soul, G.dorothyData.Dex));
        Assert.True(trainWarning.activeSelf);
        Assert.Equal(G.warning_t[0], Text(Child(trainWarning, 0)));
        Assert.False(result.activeSelf);

        // With exactly 24 souls, Dex rises to 6 and 0 souls remain. The result shows two lines of
        // + 0.01 and then hides within 60 steps.
        G.dorothyData.Soul = 24;
        UnityHost.Click(GameObject.Find("Dex_plus"));
        Assert.Equal((0, 6), (G.dorothyData.Soul, G.dorothyData.Dex));
        Assert.Equal(G.etc_text[84] + " + 0.01\n" + G.etc_text[85] + " + 0.01", Text(result));
        Assert.True(UnityHost.StepUntil(() => !result.activeSelf, 60));
    }

    // ----- coupons -----

    GameObject couponPanel, couponWarning;

    void Coupon()
    {
        Start0();
        couponPanel = Obj("coupon");
        Obj("title", couponPanel);
        Obj("check", couponPanel, typeof(BoxCollider2D), typeof(coupon_check));
        Obj("input", couponPanel, typeof(coupon_input));
        couponWarning = Hidden("coupon_warning");
        Obj("text", couponWarning, typeof(TextMesh), typeof(coupon_warning));
        coupon_data data = couponPanel.AddComponent<coupon_data>();
        data._GM = GameObject.Find("Gm");
        data._coupon_warning = couponWarning;
        UnityHost.Step();
    }

    void Redeem(string code)
    {
        // Each attempt starts with the warning hidden and the panel shown, so each outcome is seen
        // on its own.
        couponWarning.SetActive(false);
        couponPanel.SetActive(true);
        GUI.Typed = code;
        UnityHost.Step();
        UnityHost.Click(Child(couponPanel, 1));
    }

    [Fact]
    public void A_typed_coupon_grants_its_stones_once_and_shows_the_grant()
    {
        Coupon();
        Redeem("RESENJWQEW54");

        // This code grants 15 reinforce and 10 revival stones and suit clothes 1 at level 0. Both
        // are saved, and Rese_coupon is set to 1. The panel then closes and the field is cleared.
        Assert.Equal((15, 10), (G.myItem.reinforce_stone, G.myItem.revival_stone));
        Assert.Equal(0, G.myClothes_int[1]);
        Assert.Matches("\"reinforce_stone\": ?15", PlayerPrefs.GetString("itemdata_0"));
        Assert.Matches("\"Suit\": ?0", PlayerPrefs.GetString("clothesdata_0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rese_coupon"));
        Assert.Equal(G.warning_t[4], Text(Child(couponWarning, 0)));
        Assert.False(couponPanel.activeSelf);
        Assert.Equal("", Child(couponPanel, 2).GetComponent<coupon_input>()._text);
    }

    [Fact]
    public void A_used_code_and_an_unknown_code_show_their_warnings()
    {
        Coupon();
        Redeem("SPEC48WENFW5");
        // With this code the totals reach 45 reinforce and 25 revival stones. Entering it a second
        // time gives warning_t[6] and changes nothing.
        Assert.Equal((45, 25), (G.myItem.reinforce_stone, G.myItem.revival_stone));

        Redeem("SPEC48WENFW5");
        Assert.Equal(G.warning_t[6], Text(Child(couponWarning, 0)));
        Assert.Equal((45, 25), (G.myItem.reinforce_stone, G.myItem.revival_stone));

        // An unknown code shows warning_t[5] and grants nothing.
        Redeem("NOTACODE1234");
        Assert.Equal(G.warning_t[5], Text(Child(couponWarning, 0)));
        Assert.Equal(45, G.myItem.reinforce_stone);
    }

    [Fact]
    public void The_field_keeps_twelve_characters_and_an_empty_field_does_nothing()
    {
        Coupon();
        // An empty field changes nothing: the panel stays open and no warning appears.
        Redeem("");
        Assert.True(couponPanel.activeSelf);
        Assert.False(couponWarning.activeSelf);

        // Fifteen typed characters are cut to the first twelve.
        GUI.Typed = "INDIGAMES703XYZ";
        UnityHost.Step();
        Assert.Equal("INDIGAMES703", Child(couponPanel, 2).GetComponent<coupon_input>()._text);
    }

    // ----- button feedback -----

    GameObject soundManager;

    void Buttons(bool sound)
    {
        dorothy = Dorothy();
        G.soundbool = sound;
        soundManager = Obj("button_sound_manager", null, typeof(AudioSource), typeof(button_sound_manager));
        soundManager.GetComponent<button_sound_manager>().button_clip = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        Camera cam = MainCamera().GetComponent<Camera>();
        Touch_manager touch = Obj("touch_manager", null, typeof(Touch_manager)).GetComponent<Touch_manager>();
        touch.touchInputMask = 1 << UiLayer;
        touch._Maincamera = cam.transform;
        GameObject ui = Obj("ui");
        foreach (string name in new[] { "Guard", "Attack", "menu" })
        {
            GameObject b = Obj(name, ui, typeof(BoxCollider2D), typeof(buttonmove), typeof(button_sound));
            b.layer = UiLayer;
            // Guard sits at x 5, Attack at x 3 and menu at x -5, so each touch raycast hits only
            // one collider.
            b.transform.localPosition = new Vector3(name == "Guard" ? 5 : name == "Attack" ? 3 : -5, -2, 0);
            b.GetComponent<button_sound>().button_sound_manager = soundManager;
            // Index 2 of the five clips is the one each of these buttons plays.
            b.GetComponent<button_sound>().sound_num = 2;
        }
        UnityHost.Step();
    }

    [Fact]
    public void A_button_plays_its_sound_and_shrinks_while_held()
    {
        Buttons(true);
        UnityHost.Click(GameObject.Find("menu"));
        AudioSource audio = soundManager.GetComponent<AudioSource>();
        // With sound on, a tap plays button_clip[2] through the manager's AudioSource.
        Assert.True(audio.isPlaying);
        Assert.Same(soundManager.GetComponent<button_sound_manager>().button_clip[2], audio.clip);

        GameObject guard = GameObject.Find("Guard");
        // The button shrinks to 0.8 while the touch is held and returns to 1 when the touch ends.
        UnityHost.Touch(guard, TouchPhase.Began);
        UnityHost.Step();
        Assert.Equal(0.8f, guard.transform.localScale.x, 3);
        UnityHost.Touch(guard, TouchPhase.Ended);
        UnityHost.Step();
        Assert.Equal(1f, guard.transform.localScale.x, 3);
    }

    [Fact]
    public void A_button_stays_silent_with_sound_off_and_a_tap_springs_back_after_a_moment()
    {
        Buttons(false);
        UnityHost.Click(GameObject.Find("menu"));
        // With sound off, the tap starts no playback at all.
        Assert.Equal(0, soundManager.GetComponent<AudioSource>().playCount);

        GameObject attack = GameObject.Find("Attack");
        // A touch that never ends still springs back to scale 1 within five steps.
        UnityHost.Touch(attack, TouchPhase.Began);
        UnityHost.Step();
        Assert.Equal(0.8f, attack.transform.localScale.x, 3);
        UnityHost.Step(5);
        Assert.Equal(1f, attack.transform.localScale.x, 3);
    }
}
