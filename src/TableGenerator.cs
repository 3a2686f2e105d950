/*
 * Builds a square letter grid for a word-search style puzzle: MakeArray sizes the grid from the
 * word length and difficulty, lays the word as a chain of adjacent cells, scatters derived filler
 * letters into the leftover cells and pads anything still empty with "_". The path is laid
 * greedily. Each next letter goes into the first neighbour, in weighted order, from which a
 * depth-first search still finds enough free cells for the rest of the word. The two seeded Random
 * fields and the Neighbors table are shared state. MakeArray must seed them before
 * CreateNeighbors, SortNeighbors and the start-point search run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TableGenerator
{
    /// <summary>
    /// Eight rows of row offset, column offset and a weight, one row per surrounding cell; the
    /// weight is used only for ordering.
    /// </summary>
    int[,] Neighbors;
    public int size; // size of Table

    /// <summary>
    /// Seeded from shuffleIndex in MakeArray, so the same word, difficulty and shuffleIndex always
    /// give the same table.
    /// </summary>
    System.Random Rnd;
    System.Random Rnd2;


    char[] FarsiChar = {'ض', 'ص', 'ث', 'ق', 'ف', 'غ', 'ع', 'ه', 'خ', 'ح', 'ج', 'چ', 'پ', 'ش', 'س', 'ی', 'ب', 'ل', 'ا', 'ت', 'ن', 'م', 'ک', 'گ', 'ظ', 'ط', 'ز', 'ذ', 'د', 'ژ'};

    char[] EnglishChar = {'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'z', 'x', 'c', 'v', 'b', 'n', 'm'};

    public TableGenerator()
    {
    }


    public string[,] MakeArray(string sinput, int difficulty, bool isFarsi, out List<KeyValuePair<int, int>> ExtraIndex, int shuffleIndex, out int TableSize)
	{
		int stringLength = sinput.Length;
		Rnd = new System.Random(shuffleIndex);
		Rnd2 = new System.Random(shuffleIndex + 3);

		string Extra;
		// Number of extra letters; capped so the word plus extras stays at most 16 cells.
		double m = 0; // extra element must be add to banned by player

		m = difficulty; 
		// Example: a 10-letter word with difficulty 8 gives 16 - 10 = 6 < 8, so m = 6, and
		// sqrt(16) gives a 4x4 grid; a 5-letter word with difficulty 3 keeps m = 3 and
		// ceil(sqrt(8)) = 3.
		if (16 - stringLength < difficulty)
		{
			m = 16 - stringLength;
		}
		else
			m = difficulty;


		double temp = System.Math.Ceiling(System.Math.Sqrt(stringLength + m));
		int T_size= (int)temp;
		string[,] arr = new string[T_size, T_size];
		size = T_size;
		TableSize = T_size;
		if (isFarsi)
		{
			Extra = CreateExtra(sinput, (int) m, FarsiChar);
		}
		else
		{
			Extra = CreateExtra(sinput, (int) m, EnglishChar);
		}

		CreateNeighbors(difficulty);


		// The word is placed first so fillExtra only takes the cells still null, then the
		// remaining nulls become "_".
		fillArray(arr, sinput, (int) m, shuffleIndex, difficulty);
		ExtraIndex = fillExtra(arr, Extra);
		fillArrayBlankRandomly(arr, "_");

		// Writes the finished grid row by row to console output before returning it.
		for (int i = 0; i < size; i++)
		{
			for (int j = 0; j < size; j++)
			{
				Console.Write(arr[i, j] + "  ");
			}
			Console.WriteLine();
		}

		return arr;
	}


    /// <summary>
    /// Writes ch into the first remain cells, scanning from the last column and bottom row upward,
    /// and overwrites whatever those cells held.
    /// </summary>
    public void fillArrayBlank(string[,] arr, int remain, string ch)
    {

        for (int j = size - 1; j >= 0; j--)
        {

            for (int i = size - 1; i >= 0; i--)
            {
                if (remain <= 0)
                    return;

                arr[i, j] = ch;
                remain--;
            }
        }
    }


    /// <summary>
    /// Fills every cell still null with ch in a fixed scan order; no randomness is involved.
    /// </summary>
    public void fillArrayBlankRandomly(string[,] arr, string ch)
    {

        for (int j = size - 1; j >= 0; j--)
        {

            for (int i = size - 1; i >= 0; i--)
            {
                if (arr[i, j] == null)
                {

                    arr[i, j] = ch;
                }
            }
        }
    }


    /// <summary>
    /// Walks the grid row by row and puts the extra letters into null cells, consuming extraS from
    /// its last character backward. It returns the coordinates used, stopping early once the
    /// letters run out.
    /// </summary>
    public List<KeyValuePair<int, int>> fillExtra(string[,] arr, string extraS){

        int j = extraS.Length - 1;
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        for (int i = 0; i < size; i++)
        {
            for (int k = 0; k < size; k++)
            {
                if (arr[i, k] == null)
                {
                    if (j < 0)
                        return list;
                    arr[i, k] = extraS[j] + "";
                    list.Add(new KeyValuePair<int, int>(i, k));
                    j--;
                }
            }
        }

        return list;
    }

	// Create Extra

	public string CreateExtra(string org, int n, char[] dic)
	{
		string Extra = string.Empty;

		int temp = 0;
		for (int i = 0; i < n; i++)
		{

			// Example: org "ab" with the 26-letter English set and i = 0 gives x = 0, y = 1 and d
			// = ('a' - 'b' + 2600) % 26 = 25, so the letter is 'm'. The +dic.Length*100 keeps the
			// sum non-negative before the modulo.
			int x = ((i / org.Length) % org.Length);
			int y = (temp + 1) % org.Length;

			int d = ((org[x]) - (org[y]) + dic.Length * 100) % (dic.Length);
			Extra += dic[d];
			temp = (temp + 1) % org.Length;

		}

		return Extra;
	}


    public void CreateNeighbors(int difficulty)
    {
	
		Neighbors = new int[8, 3];
        int ind = 0;
        int temp = 0;
        for (int i = -1; i < 2; i++)
        {
            for (int j = -1; j < 2; j++)
            {
                if (i != 0 || j != 0)
                {
                    Neighbors[ind, 0] = i;
                    Neighbors[ind, 1] = j;
                    if (i == 0 || j == 0)
                    {
                        // Orthogonal neighbours weigh 20 + 2·difficulty and diagonals 10 +
                        // 3·difficulty, each plus 0–11 from Rnd. With difficulty 2 that gives
                        // 24–35 against 16–27.
                        temp = 20 + (difficulty * 2);
                    }
                    else
                    {
                        temp = 10 + (difficulty * 3);
                    }
                    temp += (Rnd.Next(0, 12));
                    Neighbors[ind, 2] = temp;
                    ind++;
                }
            }
        }
    }



    /// <summary>
    /// Exchange sort in ascending weight, so lower-weighted directions are tried first by fillArray
    /// and canContinue.
    /// </summary>
    public void SortNeighbors(int shuffleIndex, int difficulty)
    {
		//neighbors propability sorting
        	for (int i = 0; i < 8; i++)
            {
                for (int j = i + 1; j < 8; j++)
                {
				if (Neighbors[i, 2] > Neighbors[j, 2])
				{
					int[] temp = new int[3];
					temp[0] = Neighbors[j, 0];
					temp[1] = Neighbors[j, 1];
					temp[2] = Neighbors[j, 2];

					Neighbors[j, 0] = Neighbors[i, 0];
					Neighbors[j, 1] = Neighbors[i, 1];
					Neighbors[j, 2] = Neighbors[i, 2];

					Neighbors[i, 0] = temp[0];
					Neighbors[i, 1] = temp[1];
					Neighbors[i, 2] = temp[2];
				}
  				}
            }
    }

    // Pick a random start point in array
    public void GetNextStartPoint(string[,] arr, int stringLength, out int StartI, out int StartJ, int shuffleIndex, int difficulty)
    {
		 // S lies in [0, stringLength) and is split into column S / size and row S % size. For
		 // example, size 4 and S = 5 give column 1, row 1.
		 int S=Rnd2.Next(0,stringLength);
		StartJ=S/size;
		StartI=S - StartJ*size;
    }

    public void FindStartPoint(string[,] arr, string sinput, out int StartI, out int StartJ, int shuffleIndex, int difficulty)
    {
        // Retries random start cells until one leaves enough reachable free cells for the rest of
        // the word, restoring the cell's previous content on each failed try.
        while (true)
        {
            GetNextStartPoint(arr, sinput.Length, out StartI, out StartJ, shuffleIndex, difficulty);
            string c = arr[StartI, StartJ];
            arr[StartI, StartJ] = sinput[0] + "";
            if (canContinue(arr, StartI, StartJ, sinput.Length - 1))
            {

                break;
            }
            arr[StartI, StartJ] = c;

        }



    }

    public void fillArray(string[,] arr, string sinput, int m, int shuffleIndex, int difficulty)
    {




        int StartI = 0;
        int StartJ = 0;

        SortNeighbors(shuffleIndex, difficulty);
        FindStartPoint(arr, sinput, out StartI, out StartJ, shuffleIndex, difficulty);

        for (int cnt = 1; cnt < sinput.Length; cnt++)
        {
            for (int k = 0; k < 8; k++)
            {
                int ChildI = Neighbors[k, 0] + StartI;
                int ChildJ = Neighbors[k, 1] + StartJ;

                if (validIndex(ChildI, ChildJ))
                {

                    // A cell counts as free when it is null or holds an integer string.
                    if (arr[ChildI, ChildJ] == null || isDigit(arr[ChildI, ChildJ]))
                    {
                        string temp = arr[ChildI, ChildJ];
                        arr[ChildI, ChildJ] = sinput[cnt] + "";
                        if (canContinue(arr, ChildI, ChildJ, sinput.Length - cnt - 1))
                        {
                            StartI = ChildI;
                            StartJ = ChildJ;
                            break;
                        }
                        else
                        {
                            arr[ChildI, ChildJ] = temp;
                        }
                    }
                }

            }

        }

    }

    /// <summary>
    /// True when remain is 0 or some free neighbour of (si, sj) starts a free path of at least
    /// remain cells. ClearArr runs first so integer-marked cells count as null for dfs.
    /// </summary>
    public bool canContinue(string[,] arr, int si, int sj, int remain)
    {
        if (remain == 0)
        {
            return true;
        }

        for (int i = 0; i < 8; i++)
        {
            int TempX = Neighbors[i, 0] + si;
            int TempY = Neighbors[i, 1] + sj;
            if (validIndex(TempX, TempY))
            {

                if (arr[TempX, TempY] == null || isDigit(arr[TempX, TempY]))
                {

                    ClearArr(arr);
                    int temp = dfs_first(arr, TempX, TempY);

                    if (temp >= remain)
                    {
                        return true;
                    }


                }
            }
        }
        return false;
    }

    public int dfs_first(string[,] arr, int si, int sj)
    {
        int maxCounter = 0;
        dfs(arr, si, sj, 0, ref maxCounter);
        return maxCounter;
    }

    public void ClearArr(string[,] arr)
    {
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (isDigit(arr[i, j]))
                {
                    arr[i, j] = null;
                }
            }
        }
    }

    public bool isDigit(string s)
    {
        int a;
        return Int32.TryParse(s, out a);
    }

    /// <summary>
    /// Finds the longest simple path through null cells starting at (i, j) by marking each cell "*"
    /// while it is on the path and resetting it to null afterward, so the grid is unchanged on
    /// return. SCounter is passed by value as the current path length and maxC keeps the best;
    /// letters and "*" cells end a branch.
    /// </summary>
    public void dfs(string[,] arr, int i, int j, int SCounter, ref int maxC)
    {
        if (arr[i, j] == null)
        {
            SCounter++;
            arr[i, j] = "*";
            for (int k = -1; k < 2; k++)
            {
                for (int w = -1; w < 2; w++)
                {
                    if (validIndex(i + k, j + w))
                        dfs(arr, i + k, j + w, SCounter, ref maxC);
                }
            }

            if (maxC < SCounter)
                maxC = SCounter;

            arr[i, j] = null;

        }
    }

    public bool validIndex(int i, int j)
    {
        return i >= 0 && i < size && j >= 0 && j < size;
    }




}
