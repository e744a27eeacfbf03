/*
 * Match holds no data and declares no members or parsing of its own.
 */
using System;

namespace Cyvanix.AppSteroid.Models
{
	public class Match
	{
	}
}
