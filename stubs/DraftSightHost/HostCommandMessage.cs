// Stand-in for the CAD host: the command line's messages and Yes/No prompts.
using System;
using System.Threading;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    public class HostCommandMessage : CommandMessage
    {
        private string trueWord, falseWord;
        private bool defaultAnswer;
        private bool? answer;

        /// <summary>A line for the command line's output box.</summary>
        public event Action<string> Printed;
        /// <summary>True when a prompt starts waiting for its answer, false when it has it.</summary>
        public event Action<bool> Prompting;

        public dsError_e LastError { get; set; } = dsError_e.dsError_None;
        public bool IsPrompting => trueWord != null;

        public dsError_e GetLastError() => LastError;
        public void PrintLine(string message) => Printed?.Invoke(message);

        /// <summary>Asks in the command line and waits, the window still running, for a Yes/No answer.</summary>
        public void PromptForBool(string prompt, string trueKeyword, string falseKeyword, bool defaultValue, out bool value)
        {
            (trueWord, falseWord, defaultAnswer, answer) = (trueKeyword, falseKeyword, defaultValue, null);
            PrintLine($"{prompt}[{trueKeyword}/{falseKeyword}] <{(defaultValue ? trueKeyword : falseKeyword)}>:");
            Prompting?.Invoke(true);
            while (answer == null && System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(15);
            }
            value = answer ?? defaultValue;
            trueWord = falseWord = null;
            Prompting?.Invoke(false);
        }

        /// <summary>The user's answer to the prompt: a keyword or its start, or empty for the default.</summary>
        public void Answer(string input)
        {
            input = input.Trim();
            if (input == "") answer = defaultAnswer;
            else if (trueWord.StartsWith(input, StringComparison.OrdinalIgnoreCase)) answer = true;
            else if (falseWord.StartsWith(input, StringComparison.OrdinalIgnoreCase)) answer = false;
            else PrintLine($"Answer {trueWord} or {falseWord}.");
            if (answer != null) PrintLine(answer.Value ? trueWord : falseWord);
        }

        public void Answer(bool value) => Answer(value ? trueWord : falseWord);
    }
}
