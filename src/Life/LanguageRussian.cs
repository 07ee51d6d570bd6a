/*
 * Registers the Russian text for the same keys as the English class, in the same order and
 * grouping, with LangName set to ru. Only the texts differ. Every key string stays exactly as in
 * English, and so do the [i] tags and dollar-sign markers inside the texts, because the keys are
 * what the game code asks for.
 */
namespace Life
{
    /// <summary>
    /// Russian strings of the game.
    /// </summary>
    class LanguageRussian : Language
    {
        /// <summary>
        /// Follows the same sequence as the English Init, so the two can be compared block by block
        /// when a key is added or renamed.
        /// </summary>
        public override void Init()
        {
            // Code of this table, set before any text is added.
            LangName = "ru";

            Add("Label_events", "События");
            Add("Label_no_events", "Событий пока нет");
            // Both the capitalised and the lower-case day keys are kept here too, as День and
            // день.
            Add("Day", "День");
            Add("day", "день");
            Add("NoTimeToExplain", "Некогда объяснять, просто играй!");
            Add("Im_playing", "Я играю в симулятор жизни");
            Add("Energy", "Энергия");
            Add("MaxEnergy", "Макс. энергия");
            // Food is given as Сытость, a word for fullness, and MaxFood reuses that word with the
            // abbreviation Макс.
            Add("Food", "Сытость");
            Add("MaxFood", "Макс. сытость");
            Add("Mood", "Настроение");
            Add("MaxMood", "Макс. настроение");
            // Keeps the trailing colon of the English Reward text.
            Add("Reward", "Награда:");
            Add("Done", "Готово");

            // The tab keys are the same as in English, and Tab_events again shares its text with
            // Label_events.
            Add("Tab_actions", "Действия");
            Add("Tab_items", "Вещи");
            Add("Tab_activities", "Занятия");
            Add("Tab_objectives", "Цели");
            Add("Tab_achievements", "Достижения");
            Add("Tab_events", "События");
            Add("Tab_news", "Новости");
            Add("Category_none", "Основное");
            Add("Category_job", "Работа");
            Add("Category_skill", "Навыки");
            Add("Category_buysell", "Магазин");
            Add("Label_no_items", "У вас пока ничего нет");
            Add("Label_no_activities", "Пока нет ни работы, ни учёбы");
            Add("Label_no_objectives", "Целей нет");
            // As in English, this text ends with the question of whether to start over.
            Add("Label_lose", "Дальше никак: ни одно жизненно важное действие недоступно. Начать заново?");
            Add("Label_news", "Новостей нет");
            Add("Button_save", "Сохранить");
            Add("Button_load", "Загрузить");
            Add("Button_reset", "Сбросить");
            Add("Button_exit", "Выход");
            Add("Button_debug", "Отладка");

            // The action texts come in the same order as the English block, and
            // Action_earn_dollar_desc again belongs to Action_earn_dollar.
            Add("Action_work", "Отработать смену");
            Add("Action_eat", "Поесть");
            Add("Action_sleep", "Поспать");
            Add("Action_earn_dollar", "Заработать доллар");
            Add("Action_earn_dollar_desc", "Жми быстрее, чтобы заработать больше");
            Add("Action_job_programmer", "Устроиться программистом");
            Add("Action_job_sport", "Стать спортсменом");
            Add("Action_train", "Тренироваться");
            Add("Action_quit_job", "Уволиться");
            Add("Action_university", "Поступить в университет");
            Add("Action_paint", "Нарисовать картину");
            Add("Action_program", "Написать программу");
            Add("Action_buy_brush", "Купить кисть");
            Add("Action_buy_easel", "Купить мольберт");
            Add("Action_buy_dog", "Купить собаку");
            Add("Action_buy_bike", "Купить велосипед");
            Add("Action_rent_flat", "Снять квартиру");
            Add("Action_open_shop", "Открыть магазин");
            Add("Action_sell_picture", "Продать картину");

            // Item and job keys are unchanged from English, so the IDs that the objectives test
            // still find their names here.
            Add("Item_nogroup_brush", "Кисть");
            Add("Item_nogroup_easel", "Мольберт");
            Add("Item_picture_finished_level1", "Картина");
            Add("Item_program_finished_level1", "Программа");
            Add("Item_nogroup_picture_exhibition_prize", "Приз выставки");
            Add("Item_nogroup_dog", "Собака");
            Add("Item_nogroup_bike", "Велосипед");
            Add("Item_nogroup_flat", "Съёмная квартира");
            Add("Item_nogroup_shop", "Магазин");
            Add("Item_university_study", "Учёба в университете");
            Add("Item_university_degree", "Диплом университета");
            // The job ranks keep the English numbering from level1 to level7 for both careers.
            Add("Job_programmer_level1", "Программист-стажёр");
            Add("Job_programmer_level2", "Младший программист");
            Add("Job_programmer_level3", "Программист");
            Add("Job_programmer_level4", "Старший программист");
            Add("Job_programmer_level5", "Ведущий программист");
            Add("Job_programmer_level6", "Архитектор");
            Add("Job_programmer_level7", "Технический директор");
            Add("Job_sport_level1", "Спортсмен-любитель");
            Add("Job_sport_level2", "Спортсмен клуба");
            Add("Job_sport_level3", "Чемпион области");
            Add("Job_sport_level4", "Член сборной");
            Add("Job_sport_level5", "Чемпион страны");
            Add("Job_sport_level6", "Чемпион мира");
            Add("Job_sport_level7", "Олимпийский чемпион");

            // The same two events as in English keep their [i] tags here.
            Add("Event_game_begin", "[i]Вы родились. Ваша жизнь начинается![/i]");
            // The sum of 20 dollars is written into this text, just as in English.
            Add("Event_found_money", "По дороге домой вы нашли на улице 20 долларов.");
            Add("Event_exhibition_prize", "Ваша картина получила приз на выставке!");
            Add("Event_first_salary", "Вы получили первую зарплату!");
            Add("Event_dog_sick", "[i]Ваша собака заболела, и ветеринар обошёлся недёшево.[/i]");
            // Each achievement event keeps the English dollar-sign marker untouched; only the
            // words before it are translated.
            Add("Event_ach_test", "Получено достижение: $Ach_test$");
            Add("Event_ach_first_picture", "Получено достижение: $Ach_first_picture$");
            Add("Event_ach_first_program", "Получено достижение: $Ach_first_program$");
            Add("Event_ach_first_exhibition_prize", "Получено достижение: $Ach_first_exhibition_prize$");
            Add("Event_ach_brush_easel", "Получено достижение: $Ach_brush_easel$");
            Add("Event_ach_begin_university", "Получено достижение: $Ach_begin_university$");
            Add("Event_ach_university_degree", "Получено достижение: $Ach_university_degree$");
            // The Event_Ach spelling with a capital A is kept here as well, matching the English
            // key.
            Add("Event_Ach_job_sport_level7", "Получено достижение: $Ach_job_sport_level7$");
            Add("Event_Ach_job_programmer_level7", "Получено достижение: $Ach_job_programmer_level7$");

            // The 50 in this text matches the money check of Objective_first_money.
            Add("Objective_first_money", "Накопить 50 долларов");
            Add("Objective_get_job", "Найти работу");
            Add("Objective_brush_easel", "Купить кисть и мольберт");
            Add("Objective_degree", "Получить диплом университета");

            // These are the titles that the markers above point to, and the Ach_ keys match the
            // English ones one for one.
            Add("Ach_test", "Первые деньги");
            Add("Ach_first_picture", "Первая картина");
            Add("Ach_first_program", "Первая программа");
            Add("Ach_first_exhibition_prize", "Первый приз выставки");
            Add("Ach_brush_easel", "Набор художника");
            Add("Ach_begin_university", "Студент");
            Add("Ach_university_degree", "Выпускник");
            Add("Ach_job_sport_level7", "Олимпийский чемпион");
            Add("Ach_job_programmer_level7", "Вершина IT-карьеры");
        }
    }
}
