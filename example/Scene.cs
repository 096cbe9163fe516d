// The engine's part: builds the game's scene as the Unity scene file would, with its objects,
// components, values and references. Called by Engine.LoadScene on every load.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Build makes this many of each: Comrade0 to Comrade2, Pet0 and Pet1, Spell0 to Spell7. Eight
    /// spells are needed because DescriptionSkills.PlayerUpdateDescriptionSkills reads
    /// usingSpells[i + 1] for its seven rows, i.e. indexes 1 to 7.
    /// </summary>
    public const int Comrades = 3, Pets = 2, Spells = 8;

    /// <summary>
    /// Objects made inactive here, such as the description window and the hidden companions, skip
    /// their Awake until something activates them.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The field types that Fill creates. A GameObject field gets the new object itself; every
    /// other type is added to that object as a component.
    /// </summary>
    static readonly Type[] Parts = { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Toggle),
        typeof(Dropdown), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer), typeof(GameObject) };

    /// <summary>
    /// Gives every empty UI field of the component an object of its own, named as the field, under
    /// the parent that parentOf names (the component's own object by default).
    /// </summary>
    static void Fill(Component c, Func<string, GameObject> parentOf = null)
    {
        // Only public instance fields are filled. A field that already holds an object is skipped,
        // so references assigned before Fill, such as UIManager.Timer or BackLocation, are kept;
        // Fill must therefore run after those assignments.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!Parts.Contains(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
            // A parentOf that returns null, as the default arm of the UIManager lambda does,
            // places the object under the component's own object.
            var parent = (parentOf?.Invoke(f.Name) ?? c.gameObject).transform;
            var go = Obj(f.Name, parent);
            // AddComponent is called through reflection, since the component type is known only
            // from the field.
            f.SetValue(c, f.FieldType == typeof(GameObject) ? go
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
        }
    }

    /// <summary>
    /// Names are the prefix plus the index, e.g. Sprites("Ronin", 2) gives Ronin0 and Ronin1.
    /// </summary>
    static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    static AudioClip[] Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();

    // Locked skill icons are dimmed until unlocked.
    static readonly Color32 Dim = new Color32(100, 100, 100, 255);

    /// <summary>
    /// Creates Skill0 to Skill{count - 1} as children of the parent, each starting dimmed.
    /// </summary>
    static Image[] Icons(Transform parent, int count) => Enumerable.Range(0, count)
        .Select(i => { var image = Add<Image>("Skill" + i, parent); image.color = Dim; return image; }).ToArray();

    public static void Build()
    {
        // SceneManager comes first: most later components get it as their SceneManager, and its
        // own fields are set as each part is created.
        var sm = Add<SceneManager>("SceneManager");
        Add<Camera>("Main Camera");
        var playerStats = sm.PlayerStats = Add<PlayerStats>("PlayerStats");
        var xml = sm.XMLManager = Add<XMLManager>("XMLManager");
        xml.PlayerSave = playerStats;
        var localization = sm.Localization = Add<Localization>("Localization");
        localization.SceneManager = sm;
        sm.AtlasManager = Add<AtlasManager>("AtlasManager");
        sm.AtlasManager.UI = new SpriteAtlas { name = "UI" };

        // UIManager's component comes later, as it starts after SceneStats.
        var canvas = Obj("UIManager").transform;
        var windowHeroes = Add<Animator>("WindowHeroes", canvas);
        var windowPet = Add<Animator>("WindowPet", canvas);
        var windowSpell = Add<Animator>("WindowSpell", canvas);
        var windowStatistics = Add<Animator>("WindowStatistics", canvas);

        // Prefabs
        var coin = Engine.Prefab(Obj("Coin"));
        var coins = coin.AddComponent<Coins>();
        coins.Sound = coin.AddComponent<AudioSource>();
        coins.audioClips = Clips("Coin", 3);
        coins.coins = coin.AddComponent<CircleCollider2D>();
        coins.Collider = coin.AddComponent<CircleCollider2D>();
        // EnemyStats.DropCoins reads this Rigidbody2D to push each dropped coin.
        coin.AddComponent<Rigidbody2D>();

        // Each tuple holds the enemy's name and its Zone_1 and Zone_2 values.
        var enemies = new[] { ("Ronin", 0, 0), ("Oni", 0, 3), ("Kitsune", 1, 0) }.Select(kind =>
        {
            var enemy = Engine.Prefab(Obj(kind.Item1));
            var look = enemy.AddComponent<CharacterGeneration>();
            look.EnemyName = kind.Item1;
            look.Zone_1 = kind.Item2;
            look.Zone_2 = kind.Item3;
            Fill(look);
            // All six appearance fields share one array of two sprites.
            look.bodyMass = look.dressMass = look.bottomMass = look.hairstyleMass = look.eyesMass = look.accessoriesMass = Sprites(kind.Item1, 2);
            // EnemyStats.PlayerClick plays a random clip of these three on a tap, and Dead plays
            // DeadAudioClip.
            look.DamageAudioClips = Clips(kind.Item1 + "Damage", 3);
            look.DeadAudioClip = new AudioClip { name = kind.Item1 + "Dead" };
            var stats = enemy.AddComponent<EnemyStats>();
            stats.CoinsPref = coin;
            stats.CharacterGeneration = look;
            stats.AudioSource = enemy.AddComponent<AudioSource>();
            return look;
        }).ToArray();

        var pickup = Engine.Prefab(Obj("CoinPickup"));
        var touchCoins = pickup.AddComponent<TouchObjCoins>();
        touchCoins.CoinsPref = coin;
        touchCoins.Anim = pickup.AddComponent<Animator>();
        // Game's touch line taps every TouchObjCoins and ChestBonus, and Game.Screen lists their
        // names under Pickups.
        touchCoins.Multiplier = 2;

        var chest = Engine.Prefab(Obj("Chest"));
        var chestBonus = chest.AddComponent<ChestBonus>();
        chestBonus.CoinsPref = coin;
        chestBonus.Anim = chest.AddComponent<Animator>();
        chestBonus.Revard = 10;
        chestBonus.Multiplier = 2;

        var label = Engine.Prefab(Obj("DamageText", null, false));
        label.AddComponent<TextDamageAnim>().TextDamage = label.AddComponent<Text>();

        // The description window wakes when first opened.
        var description = Add<DescriptionSkills>("WindowDescription", canvas, false);
        description.SceneManager = sm;
        // Seven rows: the player fills all seven, while a companion shows at most five, the rows
        // past its skill ids hidden. The Texts in every row share names, so Game.Path tells them
        // apart by row, e.g. WindowDescription/Skill0/TextSkillLvL.
        description.SkillObj = Enumerable.Range(0, 7).Select(i => Obj("Skill" + i, description.transform)).ToArray();
        description.IconSkills = description.SkillObj.Select(o => o.AddComponent<Image>()).ToArray();
        description.TextSkillLvL = description.SkillObj.Select(o => Add<Text>("TextSkillLvL", o.transform)).ToArray();
        description.TextSkillDescription = description.SkillObj.Select(o => Add<Text>("TextSkillDescription", o.transform)).ToArray();
        // Only the single fields are filled here, as its arrays are not among Parts.
        Fill(description);

        // Spells start before SceneStats, whose Start asks them whether they are available.
        var spells = Enumerable.Range(0, Spells).Select(i =>
        {
            var spell = Add<UsingSpell>("Spell" + i, windowSpell.transform);
            spell.IdSpell = i;
            // The spell type is the index cast to TypeSpell.
            spell.TypeSpell = (TypeSpellClass.TypeSpell)i;
            spell.SceneManager = sm;
            Fill(spell);
            return spell;
        }).ToArray();

        // Pets connect in their own Awake.
        var pets = Enumerable.Range(0, Pets).Select(i =>
        {
            var pet = Add<Pet>("Pet" + i, windowPet.transform);
            pet.IdPet = i;
            pet.SceneManager = sm;
            Fill(pet);
            return pet;
        }).ToArray();

        // Companions stay hidden until SceneStats shows the hired ones and the next to hire.
        var comrades = Enumerable.Range(0, Comrades).Select(i =>
        {
            var comrade = Add<ComradeInArms>("Comrade" + i, windowHeroes.transform, false);
            comrade.IdComrade = i;
            // Costs and DPS grow tenfold per companion: StartCost 10, 100, 1000; StartDPS 2, 20,
            // 200; ScaleDamage 1.2, 1.3, 1.4.
            comrade.StartCost = 10 * Math.Pow(10, i);
            comrade.StartDPS = 2 * Math.Pow(10, i);
            comrade.ScaleDamage = 1.2f + 0.1f * i;
            comrade.SceneManager = sm;
            comrade.DescriptionSkills = description;
            // Five icons, one for each level in DescriptionSkills.SkillsLvL.
            comrade.IconSpells = Icons(comrade.transform, 5);
            comrade.SpellObj = comrade.IconSpells.Select(icon => icon.gameObject).ToArray();
            Fill(comrade);
            return comrade;
        }).ToArray();

        var sceneStats = sm.SceneStats = Add<SceneStats>("SceneStats");
        sceneStats.SceneManager = sm;
        sceneStats.EnemeBasePrefabs = enemies;
        sceneStats.ComradeInArmsMass = comrades;
        sceneStats.PetMass = pets;
        sceneStats.usingSpells = spells;
        // Dropped coins are moved under this object by EnemyStats.DropCoins.
        sceneStats.CoinsTransform = Obj("Coins").transform;
        sceneStats.StartEnemyHp = 10;
        sceneStats.StepOfHealthEnemy = 1.5f;
        sceneStats.EnemyCoins = 3;
        sceneStats.BossEnemyCoins = 1;
        // The slider and the HP text sit directly under the canvas, so Game.Path names the text
        // just EnemyTextHP.
        sceneStats.EnemySliderHp = Add<Slider>("EnemySliderHp", canvas);
        sceneStats.EnemyTextHP = Add<Text>("EnemyTextHP", canvas);

        var player = sceneStats.PlayerPumping = Add<PlayerPumping>("PlayerPumping", windowHeroes.transform);
        player.SceneManager = sm;
        player.StartCost = 5;
        player.StartDPC = 5;
        player.ScaleDamage = 1.1f;
        player.DescriptionSkills = description;
        // Seven icons, one for each row of the description window.
        player.IconSpells = Icons(player.transform, 7);
        Fill(player);

        var statistics = sm.StatisticsUpdate = Add<StatisticsUpdate>("StatisticsUpdate", windowStatistics.transform);
        statistics.SceneManager = sm;
        Fill(statistics);

        var ui = sm.UIManager = canvas.gameObject.AddComponent<UIManager>();
        ui.WindowHeroes = windowHeroes;
        ui.WindowPet = windowPet;
        ui.WindowSpell = windowSpell;
        ui.WindowStatistics = windowStatistics;
        ui.SceneManager = sm;
        ui.WindowDescription = description.gameObject;
        ui.ComradeUiMass = comrades.Select(c => c.gameObject).ToArray();
        // The names must match public UIManager fields; GetField returns null otherwise and
        // SetValue then throws. Game.Screen reports all but Timer in Windows while active.
        foreach (var window in new[] { "Timer", "WindowOptions", "WindowCountingCoinsIdleTime", "WindowRestart", "WindowRewardChest", "ButtonRewardChest" })
            typeof(UIManager).GetField(window).SetValue(ui, Obj(window, ui.transform, false));
        ui.BackLocation = Add<Button>("BackLocation", ui.transform, false);
        ui.BattleBoss = Add<Button>("BattleBoss", ui.transform, false);
        // Each text stands in the window or button that shows it.
        Fill(ui, field => field switch
        {
            "TimerBoss" => ui.Timer,
            "TextBackLocation" => ui.BackLocation.gameObject,
            "TextBattleBoss" => ui.BattleBoss.gameObject,
            "TextWindowRebirthName" or "TextWindowRebirthDescription" or "TextButtonYes" or "TextButtonNo" => ui.WindowRestart,
            "TextRevard" or "TextAD" or "TextButtonAdYes" or "TextButtonAdNo" => ui.WindowCountingCoinsIdleTime,
            "TextRewardChestName" or "TextRewardChestDescription" => ui.WindowRewardChest,
            "TextOptions" or "TextVoices" or "TextEffects" or "TextMusic" or "TextLanguage" or "Lang"
                or "VoicesOn" or "VoicesOff" or "EffectsOn" or "EffectsOff" or "MusicOn" or "MusicOff" => ui.WindowOptions,
            _ when field.StartsWith("Stats") => ui.WindowStatistics.gameObject,
            _ => null
        });
        // Lang exists only after Fill, so the listener is added here; Game's lang line sets
        // Lang.value to switch the language through it.
        ui.Lang.onValueChanged.AddPersistentListener(ui.SwitchLanguage);
        // CoinsCounter is one of the objects Fill created.
        sceneStats.CoinsTransformUI = ui.CoinsCounter.transform;
        ui.CoinsCounter.transform.position = new Vector3(0, 4, 0);

        var idle = Add<CountingCoinsIdleTime>("CountingCoinsIdleTime");
        idle.SceneManager = sm;

        var ads = sm.ADS = Add<ADS>("ADS");
        ads.CountingCoinsIdleTime = idle;
        ads.PlayerStats = playerStats;
        ads.UIManager = ui;
        ads.SceneStats = sceneStats;

        var rewardChest = Add<RewardChestInfo>("RewardChestInfo");
        rewardChest.CoinsPref = coin;
        rewardChest.SceneManager = sm;

        // Game.Screen reports Music from this AudioSource's isPlaying.
        var music = sm.BackgroundAudio = Add<BackgroundAudio>("BackgroundAudio");
        music.SceneManager = sm;
        music.AudioSource = music.gameObject.AddComponent<AudioSource>();
        music.audioClips = Clips("Music", 2);

        // Game.Screen reports Background from the sprite's name; EnemyStats.Dead calls
        // UpdateBackground with NumZone_1 after a boss.
        var background = sm.ChangeBackgroundLocation = Add<ChangeBackgroundLocation>("Background");
        background.PlayerStats = playerStats;
        background.Background = background.gameObject.AddComponent<Image>();
        background.BackgroundMass = Sprites("Background", 3);

        var damage = sm.DamageValue = Add<DamageValue>("DamageValue");
        damage.DamageValuePref = label;
        damage.countObg = 5;
        // The inactive DamageText prefab labels each tap's damage, passed in by
        // EnemyStats.PlayerClick through TakeDamageText.
        damage.NumberDamage = damage.transform;

        // EnemyStats.PlayerClick calls TouchTransform with "Attack" on every tap.
        var touch = sm.Touch = Add<Touch>("Touch");
        touch.AnimTouch = touch.gameObject.AddComponent<Animator>();
        touch.AudioSource = touch.gameObject.AddComponent<AudioSource>();
        touch.TouchAttack = new AudioClip { name = "TouchAttack" };
        touch.TouchChest = new AudioClip { name = "TouchChest" };

        var pickups = Add<CreateTouchObj>("CreateTouchObj");
        pickups.SceneManager = sm;
        pickups.SceneStats = sceneStats;
        // The two pickup prefabs built above; the timer bounds are 10 and 20.
        pickups.TouchObj = new[] { pickup, chest };
        pickups.TouchObjTimerMin = 10;
        pickups.TouchObjTimerMax = 20;
    }
}
