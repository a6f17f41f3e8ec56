/*
 * Holds one localized text table as a single shared object: the private constructor fills Rows
 * with 33 GameRow entries, each built from a row key followed by 13 translations, and Instance
 * hands out that one object. Callers look rows up by passing either a rowIds value or its name as
 * a string; a name is parsed back into the enum, and the enum's integer value is used directly as
 * the list index. Because of this, the order of the Add calls, the order of rowIds and the order
 * of rowNames must stay identical. Inserting, removing or reordering one entry without the others
 * makes every later key return a different row's text. Failed lookups are reported through Unity's
 * Debug.LogError and return null rather than throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
/// <summary>
/// Sealed, and its constructor is private, so the only instance is the one created inside
/// NestedGame.
/// </summary>
public sealed class Game : IGoogle2uDB
{
    /// <summary>
    /// Row keys as plain strings, 33 in all, in the same order as rowIds and the constructor's Add
    /// calls, so rowNames[i], rowIds value i and Rows[i] describe the same entry.
    /// </summary>
    public string[] rowNames = {
            "dr_meep_title",
            "hello_btn",
            "best_scores",
            "play_btn",
            "new_text",
            "unlocks_at",
            "get_more_stars",
            "who_is",
            "tap_total",
            "less_taps",
            "new_best_score",
            "new_patient",
            "mega_match",
            "close_call",
            "unlock",
            "reset_save",
            "quitting",
            "matched_skulls",
            "my_feelings",
            "quitbutton",
            "staybutton",
            "CharacterButton",
            "settings",
            "audios",
            "ambience_fx",
            "language",
            "be_cool",
            "rate_now_ios",
            "rate_now_android",
            "follow_us_twitter",
            "x2_combo",
            "x_combo",
            "unlock_stars"        };
    /// <summary>
    /// Each member's implicit integer value, from dr_meep_title = 0 to unlock_stars = 32, is the
    /// index of its row in Rows. The string lookups also depend on these names, because Enum.Parse
    /// matches them exactly, including case: "CharacterButton" resolves, but "characterbutton" does
    /// not.
    /// </summary>
    public enum rowIds
    {
            dr_meep_title,
            hello_btn,
            best_scores,
            play_btn,
            new_text,
            unlocks_at,
            get_more_stars,
            who_is,
            tap_total,
            less_taps,
            new_best_score,
            new_patient,
            mega_match,
            close_call,
            unlock,
            reset_save,
            quitting,
            matched_skulls,
            my_feelings,
            quitbutton,
            staybutton,
            CharacterButton,
            settings,
            audios,
            ambience_fx,
            language,
            be_cool,
            rate_now_ios,
            rate_now_android,
            follow_us_twitter,
            x2_combo,
            x_combo,
            unlock_stars    };
    /// <summary>
    /// Holder that delays creating the shared Game until it is first needed.
    /// </summary>
    private class NestedGame
    {
        /// <summary>
        /// An explicit static constructor, even an empty one, means the type is initialized exactly
        /// when one of its members is first accessed. The Game and its 33 rows are therefore built
        /// on the first read of Instance, and the runtime runs that initialization once.
        /// </summary>
        static NestedGame()
        {
        }
        /// <summary>
        /// Created once while NestedGame is initialized; the Game constructor fills Rows at that
        /// point, so every caller of Instance sees the full table.
        /// </summary>
        internal static readonly Game instance =
    new Game();
    }
    /// <summary>
    /// Every access returns the same object; the first access triggers its construction.
    /// </summary>
    public static Game Instance { get { return NestedGame.instance; } }
    /// <summary>
    /// Index i holds the row for rowIds value i; the lookup methods index this list directly and
    /// never search it by key.
    /// </summary>
    public List<GameRow> Rows = new List<GameRow>();
    /// <summary>
    /// Each GameRow takes the row key first and then 13 translations in a fixed column order. The
    /// key matches the rowIds member at the same position, but lookups never compare it and rely
    /// only on position. Adding a row therefore means adding a rowIds member and a rowNames entry
    /// at the same place.
    /// </summary>
    Game(){ Rows.Add(new GameRow("dr_meep_title", "DR.MEEP", "DR.MEEP", "DR.MEEP", "DR.MEEP", "МИП", "米普医生", "密普醫生", "ミープ", "DR.MEEP", "DR.MEEP", "DR.MEEP", "DR.MEEP", "DR.MEEP"));
    Rows.Add(new GameRow("hello_btn", "Hello!", "¡Hola!", "Salut !", "Olá!", "Привет!", "你好！", "哈囉！", "こんにちは！", "Hallo!", "Salve!", "안녕하세요!", "สวัสดี!", "Helo!"));
    Rows.Add(new GameRow("best_scores", "Show best scores", "Mostrar mejores puntajes", "Montrer les meilleurs scores", "Mostrar recordes", "Показать лучшие результаты", "显示最佳分数", "顯示最高得分", "ハイスコアを表示", "Beste Ergebnisse anzeigen", "Mostra record", "최고 점수 표시", "แสดงคะแนนดีที่สุด", "Tunjukkan skor terbaik"));
    Rows.Add(new GameRow("play_btn", "Play!", "¡Jugar!", "Jouer !", "Jogar!", "Играть!", "开始！", "玩遊戲！", "プレイ！", "Spielen!", "Gioca!", "플레이!", "เล่น!", "Main!"));
    Rows.Add(new GameRow("new_text", "NEW!", "¡NUEVO!", "NOUVEAU !", "NOVO!", "НОВЫЙ!", "全新！", "新！", "新規！", "NEU!", "NUOVO!", "신규!", "ใหม่!", "BARU!"));
    Rows.Add(new GameRow("unlocks_at", "Unlocks at 99 stars", "Desbloquea con 99 estrellas", "Se débloque à 99 étoiles", "Disponível com 99 estrelas", "Откроется, когда наберешь 99 звезд", "在 99 颗星时解锁", "99 顆星時解鎖", "星99個で解除", "Wird bei 99 Sternen freigeschaltet", "Si sblocca a 99 stelle", "별이 99개가 되면 잠금 해제", "ปลดล็อกที่ดาว 99 ดวง", "Diaktifkan apabila mencapai 99 bintang"));
    Rows.Add(new GameRow("get_more_stars", "Get more stars on other levels to unlock this character.", "Consigue más estrellas para desbloquear este personaje.", "Obtiens plus d'étoiles dans d'autres niveaux pour obtenir ce personnage.", "Receba mais estrelas em outros níveis para disponibilizar este personagem.", "Чтобы открыть этого персонажа, получи больше звезд на других уровнях.", "在其他关卡获得更多星星来解锁这个角色。", "在其他關卡獲得更多星星來解鎖這個角色。", "ほかのレベルで星を集めてこのキャラクターを解除しよう。", "Erhalte mehr Sterne auf anderen Levels, um diesen Charakter freizuschalten.", "Conquista più stelle in altri livelli per sbloccare questo personaggio.", "다른 레벨에서 별을 더 많이 획득하고 이 캐릭터를 잠금 해제하세요.", "รับดาวเพิ่มในเลเวลอื่นเพื่อปลดล็อกตัวเล่นนี้", "Dapatkan lebih banyak bintang pada tahap lain untuk mengaktifkan watak ini."));
    Rows.Add(new GameRow("who_is", "???", "???", "???", "???", "???", "???", "？？？", "???", "???", "???", "???", "???", "???"));
    Rows.Add(new GameRow("tap_total", "Tap total:", "Taps totales:", "Total de touches :", "Toques:", "Всего касаний:", "点击总数：", "按螢幕總數：", "タップ合計：", "Antipper insgesamt:", "Tocchi totali:", "총 탭 횟수:", "คลิกทั้งหมด:", "Jumlah ketikan:"));
    Rows.Add(new GameRow("less_taps", "Less taps is better", "Menos taps es mejor", "Il vaut mieux faire moins de touches", "Menos toques é melhor", "Чем меньше касаний, тем лучше", "点击次数越少越好", "少按一點比較好", "タップは少ないほどいい", "Weniger Antipper sind besser", "Meno tocchi meglio è", "탭 횟수가 적을수록 좋습니다", "คลิกยิ่งน้อยยิ่งดี", "Lagi kurang ketikan lebih baik"));
    Rows.Add(new GameRow("new_best_score", "New\nBest\nScore", "Nuevo\nMejor\nPuntaje", "Nouveau\nmeilleur\nscore", "Novo\nRecorde", "Новый\nлучший\nрезультат", "全新\n最佳\n得分", "新\n最高\n得分", "新\nハイ\nスコア", "Neue\nbeste\nErgebnisse", "Nuovo\nrecord", "새로운\n최고\n점수", "คะแนน\nดีที่สุด\nใหม่", "Skor\nBaru\nTerbaik"));
    Rows.Add(new GameRow("new_patient", "New\nPatient\nUnlocked!", "¡Nuevo\nPaciente\nDesbloqueado!", "Nouveau\npatient\ndébloqué !", "Novo\nPaciente\nDisponível!", "Открыт\nновый\nпациент!", "全新\n病人\n已解锁！", "新\n患者\n已解鎖！", "新\n患者\n解除！", "Neuer\nPatient\nfreigeschaltet!", "Nuovo\npaziente\nsbloccato!", "새로운\n환자\n잠금 해제!", "ผู้ป่วย\nใหม่\nที่ปลดล็อก!", "Pesakit\nBaru\nDiaktifkan!"));
    Rows.Add(new GameRow("mega_match", "MEGA MATCH!", "¡MEGA COMBO!", "MÉGA COMBINAISON !", "MEGACOMBINADO!", "МЕГАРЯД!", "超级匹配！", "超強配對！", "メガマッチ！", "MEGA-KOMBO!", "SUPER PARTITA!", "메가 매치!", "แมทยักษ์!", "PERLAWANAN MEGA!"));
    Rows.Add(new GameRow("close_call", "CLOSE CALL!", "¡ESTUVO CERCA!", "PRESQUE !", "POR UM FIO!", "ПРОНЕСЛО!", "千钧一发！", "千鈞一發！", "危機一髪！", "GANZ KNAPP!", "CHIUDI CHIAMATA!", "아슬아슬!", "เกือบไปแล้ว!", "SENGIT!"));
    Rows.Add(new GameRow("unlock", "Unlock", "Desbloquear", "Débloquer", "Disponibilizar", "Открыть", "解锁", "解鎖", "解除", "Freischalten", "Sblocca", "잠금 해제", "ปลดล็อก", "Aktifkan"));
    Rows.Add(new GameRow("reset_save", "Reset Save", "Borrar Archivo", "Réinitialiser la sauvegarde", "Restaurar jogo salvo", "Сбросить сохранение", "重置存档", "重設儲存", "データリセット", "Speicherstand zurücksetzen", "Azzera salvataggio", "저장 초기화", "บันทึกรีสตาร์ท", "Tetapkan Semula Simpan"));
    Rows.Add(new GameRow("quitting", "QUITTING...", "CERRANDO...", "DÉPART...", "SAINDO...", "ЗАКРЫВАЕТСЯ...", "正在退出…", "退出……", "終了中...", "BEENDE ...", "STO USCENDO...", "종료 중...", "กำลังเลิกเล่นเกม...", "SEDANG KELUAR..."));
    Rows.Add(new GameRow("matched_skulls", "MATCHED SKULLS! DUDE!", "¡COMBO CALAVERA!", "CRÂNES COMBINÉS ! BON SANG !", "OLHA A CAVEIRA, CARA!", "УХ ТЫ! РЯД ИЗ ЧЕРЕПОВ!", "匹配到了骷髅！", "配對了骷髏！老兄！", "スカルをマッチ！やっちゃった！", "SCHÄDEL KOMBINIERT! OHHH!", "TESCHI ABBINATI! PECCATO!", "해골을 맞췄네요! 조심하세요!", "หัวกะโหลกที่จับกลุ่มได้! เจ๋งมากเพื่อนรัก!", "TENGKORAK SEPADAN! DUDE!"));
    Rows.Add(new GameRow("my_feelings", "These are my feelings. Tap this one to help me.", "Estos son mis sentimientos. Dale tap a este para ayudarme.", "Ce sont mes sentiments. Touche celui-ci pour m'aider.", "Esses são os meus sentimentos. Toque neste para me ajudar.", "Это мои чувства. Коснись одного, чтобы мне помочь.", "这些是我的情感。点击这个来帮助我。", "這些是我的感受。按這一個幫助我。", "これがボクの感情。これをタップして治して。", "Das sind meine Gefühle. Tippe dieses an, um mir zu helfen.", "Queste sono le mie emozioni. Tocca questa per aiutarmi.", "이런 것들이 바로 제 감정입니다. 절 도와주시려면 탭하세요.", "นี่ึืคือความรู้สึกทั้งหลายของฉัน คลิกความรู้สึกนี้เพื่อช่วยฉัน", "Inilah perasaan saya. Ketik yang ini untuk membantu saya."));
    Rows.Add(new GameRow("quitbutton", "QUIT...", "SALIR...", "PARTIR...", "SAIR...", "ВЫЙТИ...", "退出…", "離開……", "終了...", "BEENDEN ...", "STO USCENDO...", "종료하기...", "เลิกเล่นเกม...", "KELUAR..."));
    Rows.Add(new GameRow("staybutton", "STAY!", "¡QUEDARSE!", "RESTER !", "FIQUE!", "ОСТАТЬСЯ!", "留下！", "留下來！", "このまま！", "BLEIB HIER!", "RIMANI!", "남아 있기!", "อยู่ในเกม!", "TUNGGU!"));
    Rows.Add(new GameRow("CharacterButton", "You're leaving???", "¿Quieres salir?", "Tu t'en vas ?", "Está indo embora?!", "Вы уходите?!", "你要走了吗？？？", "你要走了？？？", "終わっちゃうの？", "Du gehst schon???", "Te ne stai andando???", "떠나시려고요???", "คุณกำลังเลิกเล่นเกมใช่ไหม???", "Anda hendak pergi???"));
    Rows.Add(new GameRow("settings", "Settings", "Ajustes", "Configuration", "Configurações", "Настройки", "设置", "設置", "構成", "Aufbau", "Configurazione", "설정", "ตั้งค่า", "Konfigurasi"));
    Rows.Add(new GameRow("audios", "Audio", "Audio", "Audio", "Som", "Аудио", "音频", "音頻", "オーディオ", "Audio", "Audio", "오디오", "เสียง", "Audio"));
    Rows.Add(new GameRow("ambience_fx", "Ambience & FX", "Sonidos", "Effets sonores", "Sons", "ЗВУК FX", "声效", "聲效", "サウンド", "Geräusche", "Suoni", "음향효과", "เสียงประกอบ", "Bunyi"));
    Rows.Add(new GameRow("language", "Language", "Lenguaje", "Langage", "Idioma", "Язык", "语言", "語言", "言語", "Sprache", "Linguaggio", "언어", "ภาษา", "Bahasa"));
    Rows.Add(new GameRow("be_cool", "Be cool", "Sé Genial", "Sois cool", "Surpreenda", "Будь крутым", "给力点！", "給力點！", "助けて", "Hilf Uns", "Aiutaci", "인기쟁이 되기", "เยี่ยม", "Tolong Kami"));
    Rows.Add(new GameRow("rate_now_ios", "RATE NOW\nApp Store", "EVALÚA AHORA\nApp Store", "NOTE NOUS\nApp Store", "AVALIAR AGORA\nApp Store", "ОЦЕНИТЬ СЕЙЧАС\nApp Store", "现在评分\nApp Store", "現在評分\nApp Store", "今すぐ評価する\nApp Store", "JETZT BEWERTEN\nApp Store", "VOTA ADESSO\nApp Store", "지금 평가하기\nApp Store", "เรทตอนนี้\nApp Store", "NILAI SEKARANG\nApp Store"));
    Rows.Add(new GameRow("rate_now_android", "RATE NOW\nGoogle Play", "EVALÚA AHORA\nGoogle Play", "NOTE NOUS\nGoogle Play", "AVALIAR AGORA\nGoogle Play", "ОЦЕНИТЬ СЕЙЧАС\nGoogle Play", "现在评分\nGoogle Play", "現在評分\nGoogle Play", "今すぐ評価する\nGoogle Play", "JETZT BEWERTEN\nGoogle Play", "VOTA ADESSO\nGoogle Play", "지금 평가하기\nGoogle Play", "เรทตอนนี้\nGoogle Play", "NILAI SEKARANG\nGoogle Play"));
    Rows.Add(new GameRow("follow_us_twitter", "FOLLOW US\nTwitter", "SEGUIR\nTwitter", "SUIVRE\nTwitter", "SEGUIR\nTwitter", "Читать\nTwitter", "关注\nTwitter", "關注\nTwitter", "フォロー\nTwitter", "FOLGEN\nTwitter", "SEGUI\nTwitter", "팔로우\nTwitter", "ปฏิบัติตาม\nTwitter", "\nIKUTILAH\nTwitter"));
    Rows.Add(new GameRow("x2_combo", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!", "2x COMBO!"));
    Rows.Add(new GameRow("x_combo", "x COMBO!", "x COMBO!", "x COMBO!", "x COMBO!", "x СОЕДИНЕНИЕ!", "组合！", "組合！", "組み合わせ！", "x KOMBO!", "x COMBO!", "콤비네이션!", "การรวมกัน!", "x GABUNGAN!"));
    Rows.Add(new GameRow("unlock_stars", "99 stars", "99 estrellas", "99 étoiles", "99 estrelas", "99 звезд", "99颗星", "99顆星", "99個の星", "99 Sterne", "99 stelle", "99 개의 별", "99 ดาว", "99 bintang"));

}
    /// <summary>
    /// Converts the name to its rowIds value and uses that value as the index. For example,
    /// "play_btn" parses to rowIds.play_btn = 3 and returns Rows[3], the fourth row added. An
    /// unknown name, an empty string or null makes Enum.Parse throw an ArgumentException (null
    /// raises its ArgumentNullException subclass), which is logged and gives a null result.
    /// </summary>
    public IGoogle2uRow GetGenRow(string in_RowString)
    {
        
        // Stays null when parsing fails, so callers must check the result for null.
        IGoogle2uRow row_res = null;
        try
        {
            row_res = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            // Logs the rejected name itself so the bad key shows in the Unity console; no
            // exception reaches the caller.
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return row_res;
    }

    /// <summary>
    /// Uses the enum's integer value as the list index with no parsing; for example,
    /// rowIds.unlock_stars = 32 returns the last row added.
    /// </summary>
    public IGoogle2uRow GetGenRow(rowIds in_RowID)
    {
        IGoogle2uRow row_res = null;
        try
        {
            row_res = Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID + " not found: " + e.Message);
        }
        return row_res;
    }

    /// <summary>
    /// Same positional lookup as GetGenRow(rowIds), but typed as GameRow so callers can reach its
    /// members without a cast.
    /// </summary>
    public GameRow GetRow(rowIds in_RowID)
    {  
        GameRow row_res = null;
        try
        {
            row_res = Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException e)
        {
            Debug.LogError(in_RowID + " not found: " + e.Message);
        }
        return row_res;
    }
    
    /// <summary>
    /// String-keyed counterpart of GetRow(rowIds); it parses the name exactly as GetGenRow(string)
    /// does, so an unknown name is logged and null is returned.
    /// </summary>
    public GameRow GetRow(string in_RowString)
    {
        
        GameRow row_res = null;
        try
        {
            row_res = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
        }
        catch (ArgumentException)
        {
            Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
        }
        return row_res;
    }


        }
}
