/*
 * Builds each menu screen from BattleScene.Empty, wiring the script's fields to new game objects
 * with With, Go, Hidden and Label. Each test then activates the root, sets Manager values and
 * steps so that the screen reads them. The checks cover what each screen shows, what its buttons
 * do to Manager money, diamonds, tutorial stage and audio, and what is written to PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void Splash()
    {
        BattleScene s = BattleScene.Empty();
        var splash = s.With<Waitsplash>("Splash");
        splash.char1 = s.With<UnityEngine.UI.Image>("Hero 1");
        splash.char2 = s.With<UnityEngine.UI.Image>("Hero 2");
        splash.picall = Enumerable.Range(0, 9).Select(i => new Sprite()).ToArray();
        s.root.SetActive(true);
        // After 290 steps the heroes are shown but no level is loaded; the Lobby load comes within
        // the next 20 steps.
        Engine.Step(290);
        Assert.NotNull(splash.char1.sprite);
        // Both pictures come from the nine sprites in picall, and they differ.
        Assert.NotSame(splash.char1.sprite, splash.char2.sprite);
        Assert.Null(Application.loadedLevelName);
        Engine.Step(20);
        Assert.Equal("Lobby", Application.loadedLevelName);
        Assert.Same(s.manager.BGMclip[0], s.manager.BGMaudio.clip);
        // The first BGM clip is set and is played once.
        Assert.Single(s.manager.BGMaudio.played);
    }

    [Fact]
    public void WorldMap()
    {
        BattleScene s = BattleScene.Empty();
        var map = s.With<WorldmapControl>("World map");
        map.tutorial = s.Go("Tutorial");
        map.option = BattleScene.Hidden(s.Go("Option"));
        map.tutorial2 = BattleScene.Hidden(s.Go("Tutorial 2"));
        map.t21 = BattleScene.Hidden(s.Go("t21"));
        map.t22 = BattleScene.Hidden(s.Go("t22"));
        map.reward = BattleScene.Hidden(s.Go("Reward"));
        map.Button = Enumerable.Range(0, 4).Select(i => BattleScene.Hidden(s.Go("Region " + i))).ToArray();
        map.gold = Label(s);
        map.diamond = Label(s);
        map.chat = Label(s);
        var rank = s.With<Getwaverank>("Wave rank");
        rank.waverecord = Label(s);
        rank.endless = s.Go("Endless");
        rank.record = s.Go("Record");
        s.root.SetActive(true);
        Manager m = s.manager;
        m.tutorial = 15;
        m.Levelclear = 14;
        m.money = 100;
        m.diamond = 5;
        m.waverank = 9;
        Engine.Step();
        Assert.False(map.tutorial.activeSelf);
        Assert.True(map.tutorial2.activeSelf && map.t21.activeSelf);
        // With tutorial 15 and Levelclear 14, only the first two of the four region buttons are
        // shown.
        Assert.Equal(new[] { true, true, false, false }, map.Button.Select(b => b.activeSelf));
        Assert.Equal("100", map.gold.text);
        Assert.Equal("5", map.diamond.text);
        Assert.Equal("9", rank.waverecord.text);
        Assert.True(rank.endless.activeSelf);
        map.Hidet21();
        Assert.True(map.t22.activeSelf && !map.t21.activeSelf);
        map.Hidet22();
        // Hidet22 is called twice, yet money rises only once, from 100 by 500 to 600; the tutorial
        // stage moves to 21 and the reward is shown.
        map.Hidet22();
        Assert.Equal(600, m.money);
        // The new total is saved as well, not only held in the manager.
        Assert.Equal(600, PlayerPrefs.GetInt("money"));
        Assert.Equal(21, m.tutorial);
        Assert.True(map.reward.activeSelf);
        map.Hidereward();
        Assert.False(map.reward.activeSelf);
        map.ShowOption();
        Assert.True(map.option.activeSelf);
        map.HideOption();
        Assert.False(map.option.activeSelf);
        map.Mapselect(2);
        Assert.Equal(2, m.Mapnow);
    }

    [Fact]
    public void EndlessStaysHiddenBeforeTheTutorialEnds()
    {
        BattleScene s = BattleScene.Empty();
        var rank = s.With<Getwaverank>("Wave rank");
        rank.waverecord = Label(s);
        rank.endless = s.Go("Endless");
        rank.record = s.Go("Record");
        s.root.SetActive(true);
        Engine.Step();
        // On an untouched manager, both endless and record stay hidden and the record reads 0.
        Assert.False(rank.endless.activeSelf);
        Assert.False(rank.record.activeSelf);
        Assert.Equal("0", rank.waverecord.text);
    }

    [Fact]
    public void Options()
    {
        BattleScene s = BattleScene.Empty();
        var options = s.With<Optionsetting>("Options");
        options.BGM = s.With<UnityEngine.UI.Slider>("BGM slider");
        options.Effect = s.With<UnityEngine.UI.Slider>("Effect slider");
        options.bgmcheck = BattleScene.Hidden(s.Go("BGM check"));
        options.effectcheck = BattleScene.Hidden(s.Go("Effect check"));
        s.root.SetActive(true);
        Manager m = s.manager;
        m.SetvolumeBG = 0.6f;
        m.muteEffect = true;
        Engine.Step();
        // The slider takes the manager's BGM volume, and muteEffect mutes all three effect
        // sources: gun, damage and effect.
        Assert.Equal(0.6f, options.BGM.value);
        Assert.True(options.effectcheck.activeSelf);
        Assert.True(m.Gunaudio.mute && m.Damageaudio.mute && m.Effectaudio.mute);
        options.Effect.value = 0.25f;
        // Moving the effect slider to 0.25 reaches the damage source after a step; BGMClick mutes
        // the music but keeps its 0.6 volume and shows its check.
        options.BGMClick();
        Engine.Step();
        Assert.Equal(0.25f, m.Damageaudio.volume);
        Assert.Equal(0.6f, m.BGMaudio.volume);
        Assert.True(m.BGMaudio.mute && options.bgmcheck.activeSelf);
        // resetdefault puts every volume back to 1 and lifts every mute and check.
        options.resetdefault();
        Engine.Step();
        Assert.Equal(1f, m.BGMaudio.volume);
        Assert.Equal(1f, m.Gunaudio.volume);
        Assert.False(m.BGMaudio.mute || m.Effectaudio.mute || m.Gunaudio.mute);
        Assert.False(options.bgmcheck.activeSelf || options.effectcheck.activeSelf);
    }

    static (BattleScene, ShowhideExchange, Exchangescript) Exchange()
    {
        BattleScene s = BattleScene.Empty();
        var button = s.With<ShowhideExchange>("Exchange button");
        var exchange = s.With<Exchangescript>("Exchange");
        exchange.goldtext = Label(s);
        exchange.diamondtext = Label(s);
        exchange.goldnow = Label(s);
        exchange.diamondnow = Label(s);
        button.exchange = exchange.gameObject;
        s.root.SetActive(true);
        // Starts with 1000 gold and 20 diamonds, with the exchange panel hidden until clickshow.
        s.manager.money = 1000;
        s.manager.diamond = 20;
        Engine.Step();
        return (s, button, exchange);
    }

    [Fact]
    public void DiamondExchange()
    {
        var (s, button, exchange) = Exchange();
        Assert.False(exchange.gameObject.activeSelf);
        button.clickshow();
        exchange.plus(12);
        // Twelve diamonds offer 12 * 15 = 180 gold.
        Assert.Equal("180", exchange.goldtext.text);
        exchange.ok();
        Assert.Equal(8, s.manager.diamond);
        // ok spends them: 20 - 12 = 8 diamonds, 1000 + 180 = 1180 gold, and the choice returns to
        // 0.
        Assert.Equal(1180, s.manager.money);
        Assert.Equal("1180", exchange.goldnow.text);
        Assert.Equal("0", exchange.diamondtext.text);
        button.clickhide();
        Assert.False(exchange.gameObject.activeSelf);
    }

    [Fact]
    public void ExchangeRefusesStepsPastOwnedDiamondsOrBelowOne()
    {
        var (s, button, exchange) = Exchange();
        button.clickshow();
        exchange.plus(15);
        // A step to 25 would pass the 20 diamonds owned, so the count stays at 15.
        exchange.plus(10);
        Assert.Equal(15, exchange.diamond);
        // Falling to 0, below one, is refused as well.
        exchange.plus(-15);
        Assert.Equal(15, exchange.diamond);
        s.manager.diamond = 5;
        // With only 5 diamonds left, ok for 15 changes nothing.
        exchange.ok();
        Assert.Equal(5, s.manager.diamond);
        Assert.Equal(1000, s.manager.money);
    }

    static (BattleScene, Coinadscontrol) AdButton()
    {
        BattleScene s = BattleScene.Empty();
        var ads = s.With<Coinadscontrol>("Coin ads");
        ads.buttonads = BattleScene.Hidden(s.Go("Ad button"));
        ads.gold = Label(s);
        s.root.SetActive(true);
        s.manager.money = 2500;
        s.manager.muteBGM = true;
        Engine.Step();
        return (s, ads);
    }

    [Fact]
    public void RewardAdForGold()
    {
        var (s, ads) = AdButton();
        Manager m = s.manager;
        Assert.False(ads.buttonads.activeSelf);
        // The ad button appears once timeads reaches 180.
        m.timeads = 180;
        Engine.Step();
        Assert.True(ads.buttonads.activeSelf);
        m.ads.result = "success";
        ads.addcall();
        // A successful ad pays 1000, taking 2500 to 3500, which is shown and saved.
        Assert.Equal(3500, m.money);
        Assert.Equal("3500", ads.gold.text);
        Assert.Equal(3500, PlayerPrefs.GetInt("money"));
        // With muteBGM set, the music stays muted after the ad while the other sources are
        // unmuted.
        Assert.True(m.BGMaudio.mute);
        Assert.False(m.Effectaudio.mute || m.Gunaudio.mute);
        Assert.False(ads.buttonads.activeSelf);
        // The timer restarts, and the ad service got one reward request.
        Assert.True(m.timeads < 1);
        Assert.Equal(new[] { "reward" }, m.ads.requests);
    }

    [Fact]
    public void RewardAdPaysNothingWhenItFails()
    {
        var (s, ads) = AdButton();
        s.manager.timeads = 200;
        // Left without a success result, the ad pays nothing and the audio mutes stay as they
        // were.
        ads.addcall();
        Assert.Equal(2500, s.manager.money);
        Assert.False(s.manager.Effectaudio.mute);
        Assert.True(s.manager.BGMaudio.mute);
    }
}
