/*
 * Holds one level's data: its letters, required words and bonus words, plus ScaleRules factors per
 * word count. MakeTextList appends a readable summary of the level to a text file, including each
 * required word's frequency ratio from HandleDictionary statistics.
 */
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolitaireGame
{
    
    public class ScaleRules
    {
        /// <summary>
        /// Factors step down by 0.1, from 1.5 for word1 to 0.8 for word8.
        /// </summary>
        public double word1 = 1.5;
        public double word2 = 1.4;
        public double word3 = 1.3;
        public double word4 = 1.2;
        public double word5 = 1.1;
        public double word6 = 1.0;
        public double word7 = 0.9;
        public double word8 = 0.8;
    }

    public class LevelData
    {
        public int Level = 0;
        public int Chapter = 0;
        public int LetterCount; //the count of the letter in index
        public string Letter; //the letter that use to play thr game
        public string SortLetter;
        public List<string> CommonWord;
        public List<string> SortCommonWord;
        public List<string> SortCommonWordPre;
        public List<string> Bonus;
        public int FormatCode;
        public bool awardWord = true;
        private int MaxWordCount = 18;


        public void MakeTextList()
        {
            StreamWriter sr;
            // The relative path resolves against the working directory. The dataText folder must
            // exist, or creating the file throws DirectoryNotFoundException.
            string path = "Assets/dataText/WordGameLevel.txt";
            if (!File.Exists(path)) {
               
                sr = File.CreateText(path);
            } else {
               
                sr = File.AppendText(path);
            }
            sr.WriteLine("Level: " + Level);
            sr.WriteLine("SortLetter: " + SortLetter);
            sr.Write("AnswerLength: ");
            foreach (string item in CommonWord) {
                sr.Write(" " + item.Length);
                
            }
            sr.WriteLine();
            sr.Write("CommonWord: ");
            foreach (string item in CommonWord) {
                // Ratio of the word's count in the statistics for its length to LevelCount. The
                // float casts stop integer division, so 3 over 12 gives 0.25 rather than 0. A word
                // missing from the statistics throws KeyNotFoundException.
                sr.Write(" " + item + ":" + (float)HandleDictionary.Instance._dicStatisticData[item.Length][item] / (float)HandleDictionary.Instance.LevelCount);
            }
           
            sr.WriteLine();
            // This equals the number of extra words only when Bonus contains every CommonWord
            // entry. For example, 10 bonus words with 6 common words gives 4.
            sr.WriteLine("ExtraCount: " + (Bonus.Count - CommonWord.Count));
            sr.Write("ExtraWord: ");
            foreach (string item in Bonus) {
                if (!CommonWord.Contains(item)) {
                    sr.Write(" " + item);
                }
            }

            sr.WriteLine();

            sr.Close();
            sr.Dispose();

            

        }




        /// <summary>
        /// Returns the CommonWord list itself, unsorted, so changes through the result affect this
        /// level.
        /// </summary>
        public List<string> SortCommonList()
        {
            return CommonWord;
        }

    }
}
