using System;
using UnityEngine;

/// <summary>
/// The host: builds the court, then reads one command a line and runs the frames it asks for.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Court court = Court.Build();
		string line;
		while(!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch(words.Length == 0 ? "" : words[0])
			{
				case "space": Input.Press(KeyCode.Space); Engine.Frame(); break;
				case "click": Input.Click(); Engine.Frame(); break;
				case "escape": Input.Press(KeyCode.Escape); Engine.Frame(); break;
				case "menu": Input.Press(KeyCode.Menu); Engine.Frame(); break;
				case "r": Input.Press(KeyCode.R); Engine.Frame(); break;
				case "wait":
					for(int frames = (int)Math.Round(float.Parse(words[1]) / Engine.step); frames > 0; frames--)
					{
						Engine.Frame();
					}
					break;
				case "quit": GameControl.control.QuitGame(); break; //The pause menu's Quit button
				default:
					Console.WriteLine("commands: space, click, escape, menu, r, wait SECONDS, quit");
					continue;
			}
			Console.WriteLine(Status(court));
		}
	}

	//The score texts, the ball's state and place, the throw and the menu, on one line
	static string Status(Court court)
	{
		Ball ball = court.ball;
		string state = ball.canStart ? "ready" : ball.running ? "running" : ball.aiming ? "aiming" : ball.airborne ? "airborne"
			: ball.GetComponent<Rigidbody>().isKinematic ? "throwing" : "landed";
		return $"{court.scores.sScore.text} | {court.scores.hScore.text} | {court.scores.triesText.text} | {state} {ball.transform.position}"
			+ $" | angle {ball.throwAngle:F2} force {ball.throwForce:F2} | menu {(GameControl.control.menuOpen ? "open" : "closed")}";
	}
}
