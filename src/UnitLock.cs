/*
 * Reasons a unit is locked, which can combine; 3 means both not bought and level-locked.
 */
using System;

[Flags]
public enum UnitLock
{
	None        = 0,
	NotBought   = 1 << 0,
	Level       = 1 << 1
}
