/*
 * Registers the English text for every key the game looks up: labels, tabs, buttons, actions,
 * items, job ranks, events, objectives and achievements. Init sets the language code and then
 * passes each key and its text to Add, which comes from Language. The Russian class adds the same
 * keys in the same order, so a key added here needs a Russian text as well.
 */
namespace Life
{
    /// <summary>
    /// English strings of the game.
    /// </summary>
    class LanguageEnglish : Language
    {
        /// <summary>
        /// Each call pairs a key with its text, and the keys are the same strings the game code
        /// uses, such as the objective IDs in ObjectiveWorkpieces.
        /// </summary>
        public override void Init()
        {
            // Short code naming this table; the Russian class sets ru.
            LangName = "en";

            Add("Label_events", "Events");
            Add("Label_no_events", "No events yet");
            // Day and day are separate keys that differ only in the case of their first letter,
            // and each holds the text in that case.
            Add("Day", "Day");
            Add("day", "day");
            Add("NoTimeToExplain", "No time to explain, just play!");
            Add("Im_playing", "I'm playing a life simulator");
            // Names for the three stats and their maxima, which Player keeps in PlayerState as
            // Energy, MaxEnergy, Food, MaxFood, Mood and MaxMood.
            Add("Energy", "Energy");
            Add("MaxEnergy", "Max energy");
            Add("Food", "Food");
            Add("MaxFood", "Max food");
            Add("Mood", "Mood");
            Add("MaxMood", "Max mood");
            // Unlike the other labels, this text ends with its own colon.
            Add("Reward", "Reward:");
            Add("Done", "Done");

            // Tab_events holds the same text as Label_events above, but under a separate key.
            Add("Tab_actions", "Actions");
            Add("Tab_items", "Items");
            Add("Tab_activities", "Activities");
            Add("Tab_objectives", "Objectives");
            Add("Tab_achievements", "Achievements");
            Add("Tab_events", "Events");
            Add("Tab_news", "News");
            Add("Category_none", "Basic");
            Add("Category_job", "Jobs");
            Add("Category_skill", "Skills");
            Add("Category_buysell", "Shop");
            Add("Label_no_items", "You own nothing yet");
            Add("Label_no_activities", "No jobs or studies yet");
            Add("Label_no_objectives", "No objectives");
            Add("Label_lose", "You can't go on: no vital action can be done. Start over?");
            Add("Label_news", "No news");
            Add("Button_save", "Save");
            Add("Button_load", "Load");
            Add("Button_reset", "Reset");
            Add("Button_exit", "Exit");
            Add("Button_debug", "Debug");

            Add("Action_work", "Work a shift");
            Add("Action_eat", "Eat");
            Add("Action_sleep", "Sleep");
            Add("Action_earn_dollar", "Earn a dollar");
            // A second text for the action above, under that action's key with _desc added.
            Add("Action_earn_dollar_desc", "Tap fast to earn more");
            Add("Action_job_programmer", "Get a job as a programmer");
            Add("Action_job_sport", "Become a sportsman");
            Add("Action_train", "Train");
            Add("Action_quit_job", "Quit the job");
            Add("Action_university", "Enter university");
            Add("Action_paint", "Paint a picture");
            Add("Action_program", "Write a program");
            Add("Action_buy_brush", "Buy a brush");
            Add("Action_buy_easel", "Buy an easel");
            Add("Action_buy_dog", "Buy a dog");
            Add("Action_buy_bike", "Buy a bike");
            Add("Action_rent_flat", "Rent a flat");
            Add("Action_open_shop", "Open a shop");
            Add("Action_sell_picture", "Sell a picture");

            // The item keys are the item IDs that ObjectiveWorkpieces tests with
            // ItemWorkpieces.Have, such as Item_nogroup_brush, Item_nogroup_easel and
            // Item_university_degree.
            Add("Item_nogroup_brush", "Brush");
            Add("Item_nogroup_easel", "Easel");
            Add("Item_picture_finished_level1", "Picture");
            Add("Item_program_finished_level1", "Program");
            Add("Item_nogroup_picture_exhibition_prize", "Exhibition prize");
            Add("Item_nogroup_dog", "Dog");
            Add("Item_nogroup_bike", "Bike");
            Add("Item_nogroup_flat", "Rented flat");
            Add("Item_nogroup_shop", "Shop");
            Add("Item_university_study", "University studies");
            Add("Item_university_degree", "University degree");
            // There are seven ranks per career, numbered level1 to level7, and each key starts
            // with Job_programmer or Job_sport, the group names that Objective_get_job looks up.
            Add("Job_programmer_level1", "Intern programmer");
            Add("Job_programmer_level2", "Junior programmer");
            Add("Job_programmer_level3", "Programmer");
            Add("Job_programmer_level4", "Senior programmer");
            Add("Job_programmer_level5", "Lead programmer");
            Add("Job_programmer_level6", "Architect");
            Add("Job_programmer_level7", "Chief technology officer");
            Add("Job_sport_level1", "Amateur athlete");
            Add("Job_sport_level2", "Club athlete");
            Add("Job_sport_level3", "Regional champion");
            Add("Job_sport_level4", "National team member");
            Add("Job_sport_level5", "National champion");
            Add("Job_sport_level6", "World champion");
            Add("Job_sport_level7", "Olympic champion");

            // Event_game_begin and Event_dog_sick are wrapped in [i] and [/i] tags, which are kept
            // as written in both languages.
            Add("Event_game_begin", "[i]You were born. Your life begins![/i]");
            // The 20 dollars is written into the text itself, so a different sum means editing
            // this text and the Russian one.
            Add("Event_found_money", "You found 20 dollars lying on the street on your way home.");
            Add("Event_exhibition_prize", "Your picture won a prize at the exhibition!");
            Add("Event_first_salary", "You got your first salary!");
            Add("Event_dog_sick", "[i]Your dog got sick, and the vet cost you money.[/i]");
            // Each achievement event names, between dollar signs, the key of an achievement title
            // added further down, so the title is written only once per language.
            Add("Event_ach_test", "Achievement unlocked: $Ach_test$");
            Add("Event_ach_first_picture", "Achievement unlocked: $Ach_first_picture$");
            Add("Event_ach_first_program", "Achievement unlocked: $Ach_first_program$");
            Add("Event_ach_first_exhibition_prize", "Achievement unlocked: $Ach_first_exhibition_prize$");
            Add("Event_ach_brush_easel", "Achievement unlocked: $Ach_brush_easel$");
            Add("Event_ach_begin_university", "Achievement unlocked: $Ach_begin_university$");
            Add("Event_ach_university_degree", "Achievement unlocked: $Ach_university_degree$");
            // These two keys are spelled Event_Ach with a capital A, so a lookup must use that
            // exact form.
            Add("Event_Ach_job_sport_level7", "Achievement unlocked: $Ach_job_sport_level7$");
            Add("Event_Ach_job_programmer_level7", "Achievement unlocked: $Ach_job_programmer_level7$");

            // These keys equal the IDs of the Objective objects in ObjectiveWorkpieces, and the 50
            // here matches the Player.Money() >= 50 check of Objective_first_money.
            Add("Objective_first_money", "Save up 50 dollars");
            Add("Objective_get_job", "Get a job");
            Add("Objective_brush_easel", "Buy a brush and an easel");
            Add("Objective_degree", "Get a university degree");

            // These are the titles that the dollar-sign markers above point to, so each marker
            // needs a matching key here.
            Add("Ach_test", "First money");
            Add("Ach_first_picture", "First picture");
            Add("Ach_first_program", "First program");
            Add("Ach_first_exhibition_prize", "First exhibition prize");
            Add("Ach_brush_easel", "Artist's kit");
            Add("Ach_begin_university", "Student");
            Add("Ach_university_degree", "Graduate");
            Add("Ach_job_sport_level7", "Olympic champion");
            Add("Ach_job_programmer_level7", "Top of the IT ladder");
        }
    }
}
