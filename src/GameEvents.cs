/*
 * A static handler that code can subscribe to for game completion.
 */
using System;

public class GameEvents
{
	public static EventHandler OnGameComplete;
}
