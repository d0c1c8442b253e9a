/*
 * Keeps the scenario backlog as "character::content" lines in one file per chapter group and Utage
 * file name. Entries build up in a shared static StringBuilder, and SaveText or SaveChoice append
 * to the file, then empty the builder. LoadText replays the file into the engine's page and
 * backlog manager and remembers the last line for CompareText.
 */
using UnityEngine;
using Utage;
using System;
using Game.DownloadPlugin.Download.Manager;

namespace Game.Scenario
{
    public class ScenarioBacklog
    {
        const string SPLITTER = "::";
        static System.Text.StringBuilder stringBuilder;
        static string lastContent;
        static string lastCharacter;

        static ScenarioBacklog()
        {
            stringBuilder = new System.Text.StringBuilder();
        }
        static void ClearStringBuilder()
        {
            // Setting Length to zero empties the builder while keeping its buffer.
            stringBuilder.Length = 0;
        }
        public static void AppendText(string character, string content)
        {
            stringBuilder.AppendLine(character + SPLITTER + content);
        }
        public static void SaveText(string str)
        {
            // Appends the given string, not the builder's text, to the chapter file, then empties
            // the builder.
            FileManager.AppendAllText(FileManager.PathFormat(Scenario.SCENARIO_TEXT_PATH + ScenarioData.CurrentChapterGroupID + "_" + ScenarioData.UtageFileName), str);
            ClearStringBuilder();
        }
        public static void SaveChoice(string title, string str)
        {
            string text = title + SPLITTER + str;
            FileManager.AppendAllText(FileManager.PathFormat(Scenario.SCENARIO_TEXT_PATH + ScenarioData.CurrentChapterGroupID + "_" + ScenarioData.UtageFileName), text);
            ClearStringBuilder();
        }
        public static string Text
        {
            get { return stringBuilder.ToString(); }
        }
        public static void ClearText()
        {
            if (FileManager.DirectoryExists(FileManager.PathFormat(Scenario.SCENARIO_TEXT_PATH)))
            {
                FileManager.DeleteFolder(FileManager.PathFormat(Scenario.SCENARIO_TEXT_PATH));
            }
        }
        public static void LoadText(string fileName, AdvEngine advEngine)
        {
            if (FileManager.Exists(FileManager.PathFormat(fileName)))
            {
                System.Collections.Generic.List<string> backlogs = FileManager.ReadLines(FileManager.PathFormat(fileName));
                foreach (string s in backlogs)
                {
                    // Splitting "A::Hi" gives "A" and "Hi". Only the first two parts are used, so
                    // any text after a second splitter is dropped.
                    string[] splitted = s.Split(new string[] { SPLITTER }, StringSplitOptions.None);
                    SetBacklog(splitted[0], splitted[1], advEngine);
                }
            }
            else
            {
                // A missing file deletes the whole ScenarioText folder, which removes the saved
                // backlogs of every chapter.
                ClearText();
            }
        }
        private static void SetBacklog(string character, string content, AdvEngine advEngine)
        {
            advEngine.Page.SetCharacterText(content, character);
            advEngine.BacklogManager.AddLog(content, character, null);
            lastContent = content;
            lastCharacter = character;
        }
        public static bool CompareText(string character, string content)
        {
            // True only for the last replayed line. Before any replay, both fields are null.
            return (lastCharacter == character && lastContent == content);
        }
    }
}
