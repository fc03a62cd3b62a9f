/*
 * Declares two enums and an internal struct that pairs a transform with two grid squares.
 */
using UnityEngine;

public enum ControlMode  {
	simple = 1,
	touch = 2
}

internal struct PathStructQueue {
	public Transform trans;
	public GridGenerator.GridSquare i;
	public GridGenerator.GridSquare f;
}

public enum ControllerType {
	DungeonCrawlerToggle,
	RealTimeStratToggle
}
