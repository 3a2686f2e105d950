/*
 * Checks the grid builder against every level listed in the text resources that are not chapter
 * files. For ten seeds per level, each grid must hold the answer on a chain of touching cells, the
 * capped number of decoys, and exactly enough blanks to fill the rest. Make is the only entry into
 * TableGenerator.MakeArray. OnPath is a depth-first search that shares one set of taken cells,
 * which the caller seeds with the decoy cells.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The grid rules every level rests on, through TableGenerator.MakeArray as GameManager calls it.</summary>
public class GridTests
{
	static string[,] Make (string answer, int decoys, int seed, out List<KeyValuePair<int, int>> extra, out int size)
	{
		return new TableGenerator ().MakeArray (answer, decoys, true, out extra, seed, out size);
	}

	/// <summary>True when the answer's letters stand along adjacent cells, diagonals included, in order.</summary>
	static bool OnPath (string[,] grid, string answer, int i, int j, int k, HashSet<(int, int)> used)
	{
		// A branch ends when it leaves the grid, reuses a taken cell or meets the wrong letter.
		// Each cell holds one letter as a string, so answer[k] is compared through ToString.
		if (i < 0 || j < 0 || i >= grid.GetLength (0) || j >= grid.GetLength (1) || used.Contains ((i, j)) || grid [i, j] != answer [k].ToString ())
			return false;
		used.Add ((i, j));
		// The k + 1 < answer.Length guard skips the neighbour loop on the last letter. The offset
		// di = dj = 0 points back at the current cell, which the used set already rejects.
		for (int di = -1; di <= 1 && k + 1 < answer.Length; di++)
			for (int dj = -1; dj <= 1; dj++)
				if (OnPath (grid, answer, i + di, j + dj, k + 1, used))
					return true;
		if (k + 1 == answer.Length)
			return true;
		// Unmarking the cell on backtrack lets another route through it.
		used.Remove ((i, j));
		return false;
	}

	[Fact]
	public void EveryLevelHoldsItsAnswerAlongAdjacentCellsWithItsDecoysAndBlanks ()
	{
		foreach (string file in Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), "*.txt").Where (f => !f.EndsWith ("Chapter.txt")))
			foreach (string[] level in File.ReadAllLines (file).Skip (1).Select (l => l.Split ('\t')))
			{
				// One letter form is folded into another and spaces are dropped, so the search
				// looks for the letters the builder received.
				string answer = level [1].Replace ("آ", "ا").Replace (" ", "");
				// Seeds 1, 4, … 28 give ten grids per level.
				for (int seed = 1; seed < 30; seed += 3)
				{
					string[,] grid = Make (answer, int.Parse (level [2]), seed, out var extra, out int size);
					// The path may not pass through a decoy cell, and a decoy is never blank.
					HashSet<(int, int)> used = new HashSet<(int, int)> (extra.Select (e => (e.Key, e.Value)));
					Assert.True (Enumerable.Range (0, size * size).Any (c => OnPath (grid, answer, c / size, c % size, 0, used)), level [0] + " seed " + seed);
					// Word plus decoys never exceed 16 cells. A 10-letter answer asking for 8
					// decoys gets 6.
					Assert.Equal (Math.Min (int.Parse (level [2]), 16 - answer.Length), extra.Count);
					Assert.DoesNotContain (extra, e => grid [e.Key, e.Value] == "_");
					int blanks = grid.Cast<string> ().Count (c => c == "_");
					// Every cell is an answer letter, a decoy or a blank. A 3 by 3 grid with 3
					// letters and 3 decoys therefore has 3 blanks.
					Assert.Equal (size * size - answer.Length - extra.Count, blanks);
				}
			}
	}

	[Fact]
	public void TheSameSeedGivesTheSameGridAndAnotherSeedCanGiveAnother ()
	{
		string[,] first = Make ("کتاب", 3, 21, out _, out _);
		Assert.Equal (first, Make ("کتاب", 3, 21, out _, out _));
		// At least one seed from 22 to 31 must give a different layout, so the seed really drives
		// placement.
		Assert.Contains (Enumerable.Range (22, 10), seed => !Make ("کتاب", 3, seed, out _, out _).Cast<string> ().SequenceEqual (first.Cast<string> ()));
	}

	[Fact]
	public void WordAndDecoysAreCappedAtSixteenCells ()
	{
		// 10 letters and 6 decoys fill exactly 16 cells, a 4 by 4 grid. 3 letters and 3 decoys fit
		// in a 3 by 3 grid.
		Make ("دفترچهخانه", 8, 5, out var extra, out int size);
		Assert.Equal (6, extra.Count);
		Assert.Equal (4, size);
		Make ("سیب", 3, 5, out extra, out size);
		Assert.Equal (3, extra.Count);
		Assert.Equal (3, size);
	}
}
