/*
 * Chooses what a quest NPC says from the quest currently held in Session. When questUpdated is
 * set, it shows the completion message at index and moves the shared quest to its Completion
 * stage. Otherwise it compares the quest name with a fixed list, where each name is paired with
 * one dialogue property on the NPC, and falls back to IntroductionDialogue. It relies on the base
 * constructor having already checked the entry and set character.
 */
using System;
using Microsoft.Xna.Framework;
using RolePlayingGameData;

namespace RolePlaying
{
    /// <summary>
    /// This stores the introductory dialog for quest NPCs.
    /// </summary>
    class QuestNpcScreen : NpcScreen<QuestNpc>
    {
        public QuestNpcScreen(MapEntry<QuestNpc> mapEntry, bool questUpdated, int index)
            : base(mapEntry)
        {
            // The base already rejected a null character, so a null here means the character is
            // not a QuestNpc.
            QuestNpc questNpc = character as QuestNpc;
            if (questNpc == null)
            {
                throw new ArgumentException("QuestNpcScreen requires a MapEntry with a QuestNpc");
            }
            
            // Set the dialog text.
            if (questUpdated)
            {
                // Session.Quest must be set and index must fall within CompletionMessage. The
                // message is read before the stage changes.
                DialogueText = Session.Quest.CompletionMessage[index];
                // This changes the quest shared through Session, so later screens and checks see
                // the Completion stage.
                Session.Quest.Stage = Quest.QuestStage.Completion;
            }
            else
            {
                // Names must match exactly, including case, and the first match wins. If the name
                // matches but its dialogue is empty, no other name can match, so the chain ends at
                // IntroductionDialogue; for example, "Find Gold" with an empty FindGoldDialogue
                // shows the introduction.
                if (Session.Quest.Name == "Talk to the Professor" && questNpc.TalkToProfessorDialogue != "")
                    DialogueText = questNpc.TalkToProfessorDialogue;
                else if (Session.Quest.Name == "Find the Professor's Wrench" && questNpc.FindWrenchDialogue != "")
                    DialogueText = questNpc.FindWrenchDialogue;
                else if (Session.Quest.Name == "Talk to the Librarian" && questNpc.TalkToLibrarianDialogue != "")
                    DialogueText = questNpc.TalkToLibrarianDialogue;
                else if (Session.Quest.Name == "Find the Time Machine Manual" && questNpc.FindManualDialogue != "")
                    DialogueText = questNpc.FindManualDialogue;
                else if (Session.Quest.Name == "Save the Professor" && questNpc.SaveProfessorDialogue != "")
                    DialogueText = questNpc.SaveProfessorDialogue;
                else if (Session.Quest.Name == "Go to the Library" && questNpc.GoToLibraryDialogue != "")
                    DialogueText = questNpc.GoToLibraryDialogue;
                else if (Session.Quest.Name == "Save Russell" && questNpc.SaveRussellDialogue != "")
                    DialogueText = questNpc.SaveRussellDialogue;
                else if (Session.Quest.Name == "Clue in Orchard" && questNpc.ClueInOrchardDialogue != "")
                    DialogueText = questNpc.ClueInOrchardDialogue;
                else if (Session.Quest.Name == "Tell the professor about 50BC" && questNpc.ProfessorMapDialogue != "")
                    DialogueText = questNpc.ProfessorMapDialogue;
                else if (Session.Quest.Name == "Pick up map" && questNpc.PickUpMapDialogue != "")
                    DialogueText = questNpc.PickUpMapDialogue;
                else if (Session.Quest.Name == "Save Joseph" && questNpc.SaveJosephDialogue != "")
                    DialogueText = questNpc.SaveJosephDialogue;
                else if (Session.Quest.Name == "Find Gold" && questNpc.FindGoldDialogue != "")
                    DialogueText = questNpc.FindGoldDialogue;
                else if (Session.Quest.Name == "Buy Joseph" && questNpc.BuyJosephDialogue != "")
                    DialogueText = questNpc.BuyJosephDialogue;
                else if (Session.Quest.Name == "Find Another Clue" && questNpc.JournalClueDialogue != "")
                    DialogueText = questNpc.JournalClueDialogue;
                else if (Session.Quest.Name == "Save Sarah" && questNpc.SaveSarahDialogue != "")
                    DialogueText = questNpc.SaveSarahDialogue;
                else if (Session.Quest.Name == "Look for Clues" && questNpc.SwordClueDialogue != "")
                    DialogueText = questNpc.SwordClueDialogue;
                else if (Session.Quest.Name == "Show the sword to the professor" && questNpc.ProfessorSwordDialogue != "")
                    DialogueText = questNpc.ProfessorSwordDialogue;
                else if (Session.Quest.Name == "Save Austin" && questNpc.SaveAustinDialogue != "")
                    DialogueText = questNpc.SaveAustinDialogue;
                else if (Session.Quest.Name == "Go to Armory" && questNpc.GoToArmoryDialogue != "")
                    DialogueText = questNpc.GoToArmoryDialogue;
                else if (Session.Quest.Name == "Save the Kingdom" && questNpc.SaveKingdomDialogue != "")
                    DialogueText = questNpc.SaveKingdomDialogue;
                else if (Session.Quest.Name == "Find Yet Another Clue" && questNpc.PapyrusClueDialogue != "")
                    DialogueText = questNpc.PapyrusClueDialogue;
                else if (Session.Quest.Name == "Ask Sarah about the papyrus" && questNpc.SarahPapyrusDialogue != "")
                    DialogueText = questNpc.SarahPapyrusDialogue;
                else if (Session.Quest.Name == "Carbon Date the papyrus" && questNpc.CarbonDatePapyrusDialogue != "")
                    DialogueText = questNpc.CarbonDatePapyrusDialogue;
                else if (Session.Quest.Name == "Save Ethan" && questNpc.SaveEthanDialogue != "")
                    DialogueText = questNpc.SaveEthanDialogue;
                else if (Session.Quest.Name == "Return to Present and speak to the professor" && questNpc.BringEthanToPresentDialogue != "")
                    DialogueText = questNpc.BringEthanToPresentDialogue;
                else if (Session.Quest.Name == "Go To Future" && questNpc.GoToFutureDialogue != "")
                    DialogueText = questNpc.GoToFutureDialogue;
                else if (Session.Quest.Name == "Find the Battleship Keys" && questNpc.FindKeysDialogue != "")
                    DialogueText = questNpc.FindKeysDialogue;
                else if (Session.Quest.Name == "Stop General Eric von Lynne" && questNpc.StopVillainDialogue != "")
                    DialogueText = questNpc.StopVillainDialogue;
                else
                    DialogueText = questNpc.IntroductionDialogue;
            }
        }
    }
}
