/*
 * Reads the sing-along CSV from Resources into a table keyed by alphabet. The constructor loads
 * the text and SplitCsvGrid turns it into a column-by-row grid, using SplitCsvLine for each line.
 * DebugOutputGrid then maps each row's cells to the first line's headings, pairs the rows and
 * stores each pair as a two-item list in the caller's Hashtable, which it replaces through the ref
 * parameter.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Text.RegularExpressions;
using System.Linq;

public class CSV_PARSER{
	TextAsset csvFile;
	ArrayList csvHeadings;
	
	public CSV_PARSER(ref Hashtable allCSVFileData){
		csvFile = Resources.Load(SAS_Constants.SingAlongSong_CSV) as TextAsset;
		Debug.Log("CSV file is -----"+csvFile);
		csvHeadings = new ArrayList();
		string[,] grid;
		
		
		
		grid = SplitCsvGrid(csvFile.text);
		
		DebugOutputGrid(grid, ref allCSVFileData);
		
	}

	void DebugOutputGrid(string[,] grid, ref Hashtable fileData) 
	{
		fileData = new Hashtable();
		Hashtable sasRow = new Hashtable();
		ArrayList sasPhrases = new ArrayList();
		
        // GetUpperBound(1) equals the line count because the grid has one spare row, so every line
        // is visited; row 0 fills csvHeadings and later rows become heading-to-cell tables.
        for (int y = 0; y < grid.GetUpperBound(1); y++) 
       	{                        
			if(Utils.IsNotNull(sasPhrases)&&y > 0){
				sasRow = new Hashtable();
			}
            for (int x = 0; x < grid.GetUpperBound(0); x++) 
        
			{   
				if(y <= 0){
					csvHeadings.Add(grid[x,y]);
				} else {
				sasRow.Add(csvHeadings[x], grid[x, y]);
				}
        	} 
			if(Utils.IsNotNull(sasPhrases)&&y > 0){
				sasPhrases.Add(sasRow);
			} 
			// Rows 1 and 2, 3 and 4 and so on form a pair stored under the key built from the even
			// row's Alphabet cell, so "A" gives "Aa"; adding the same key twice makes
			// Hashtable.Add throw, and an unpaired last row is never stored.
			if((Utils.IsNotNull(sasPhrases))&&(y%2 ==0) && (y > 0)){
				string alphabet = GetAlphabetNameForSAS((string)sasRow["Alphabet"]);
				fileData.Add(alphabet, sasPhrases);
				sasPhrases = new ArrayList();
			}
        }
    }
 	
    string[,] SplitCsvGrid(string csvText)
    {
	string[] lines = csvText.Split("\n"[0]);
	
	// finds the max width of row
	int width = 0;
	for (int i = 0; i < lines.Length; i++)
		{
		
		string[] row = SplitCsvLine(lines[i]);
		width = Mathf.Max(width, row.Length);
		}
	
	// creates new 2D string grid to output to
	string[,] outputGrid = new string[width + 1, lines.Length + 1];
	for (int y = 0; y < lines.Length; y++)
		{
		string[] row = SplitCsvLine(lines[y]);
		for (int x = 0; x < row.Length; x++)
			{
			outputGrid[x, y] = row[x];
			
			outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
			}
		}
	
	return outputGrid;
}

string[] SplitCsvLine(string line)
{
    // Each match is one field plus an optional comma; quoted fields lose their outer quotes but
    // keep doubled quotes, which SplitCsvGrid collapses afterwards.
    return (from Match m in Regex.Matches(line,
        @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
        RegexOptions.ExplicitCapture)
            select m.Groups[1].Value).ToArray();
	// splits the CSV row 
      
} 
string GetAlphabetNameForSAS(string alphabet) {
	return (alphabet+alphabet.ToLower());
}
}
