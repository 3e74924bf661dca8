// The example: the engine's part for the game in src/. Settings: DATA_FOLDER (the data folder,
// ./data unless set), BANNER_URL (where the banner's files are served), GPG_USER (the player's name).
using System;
using UnityEngine;

Host.DataFolder = Environment.GetEnvironmentVariable("DATA_FOLDER") ?? "data";
Host.SetScreen(1920, 1080);
Host.Reset();
Scena.Postavi();
string line;
while (!Host.Quitting && (line = Console.ReadLine()) != null)
    Igrac.Izvrsi(line);
