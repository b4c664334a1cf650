// The start: `dotnet run --project example [level | endless]` plays one battle on the engine
// stand-in, doing the engine's part, and prints what happened.
using System;
using UnityEngine;

bool endless = args.Length > 0 && args[0] == "endless";
int level = !endless && args.Length > 0 ? int.Parse(args[0]) : 0;

Engine.Reset();
BattleScene scene = BattleScene.Build(level, endless);
int frames = scene.Play(60 * 60 * 15);
Manager manager = scene.manager;

Console.WriteLine(endless ? "Endless mode" : $"Level {level}");
Console.WriteLine($"  played {frames} frames ({frames / 60} s), result {(scene.result.end.activeSelf ? "shown" : "not reached")}");
Console.WriteLine($"  waves: {scene.monsters.wave}, kills: {scene.player.moncount}");
Console.WriteLine($"  earned: {scene.player.moneyget} gold, {scene.player.diamondget} diamonds");
Console.WriteLine(endless ? $"  best wave: {manager.waverank}" : $"  stars: {manager.star[level]}");
Console.WriteLine($"  saved: {PlayerPrefs.GetInt("money")} gold, {PlayerPrefs.GetInt("diamond")} diamonds");
