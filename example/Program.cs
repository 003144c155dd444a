// The start: loads Menu and runs a frame about every 16 ms. Before each frame at most one line of
// standard input is taken; each word is a button of the current level or a key name.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

Levels.Register();
Application.LoadLevel("Menu");

BlockingCollection<string> lines = new BlockingCollection<string>();
new Thread(() => {
	string read;
	while ((read = Console.ReadLine()) != null) lines.Add(read);
	lines.CompleteAdding();
}) { IsBackground = true }.Start();

while (!lines.IsCompleted) {
	if (lines.TryTake(out string line)) {
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (Levels.Buttons.TryGetValue(word, out Action click)) {
				click();
				continue;
			}
			try {
				Input.Press(word);
			}
			catch (ArgumentException) {
				Console.WriteLine("unknown button or key: " + word);
			}
		}
	}
	Engine.Frame();
	Thread.Sleep(16);
}
