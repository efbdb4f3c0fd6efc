/*
 * Replaces the English text of a Unity UI Text label with a Spanish, Portuguese or Russian string.
 * The language is chosen once, when the component starts, from the "language" entry in
 * PlayerPrefs. Start reads the label's current text, passes it to one lookup per language, and
 * writes the result back. Each lookup compares the whole label with a fixed set of English phrases
 * and returns the input itself when nothing matches. The label must already hold its English
 * wording at Start, and later text changes are not translated.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;
using System.Xml.Serialization;


public class BBTranslateText : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
        // The stored choice must be exactly "spa", "por" or "rus"; if it is unset or holds any
        // other value, no case matches and the label stays as it is. GetComponent<Text>() must
        // find a Text on this same object, which holds when BBTranslator added the component.
        switch (PlayerPrefs.GetString("language"))
        {
            case "spa":
                // Writing the result back does no harm when no phrase matched, since the lookup
                // then returns the same string. A second copy of this component on one label also
                // changes nothing, because translated wording matches no English case.
                GetComponent<Text>().text = translateSPA(GetComponent<Text>().text);
                break;
            case "por":
                GetComponent<Text>().text = translatePOR(GetComponent<Text>().text);
                break;
            case "rus":
                GetComponent<Text>().text = translateRUS(GetComponent<Text>().text);
                break;
        }
        
	}

    /// <summary>
    /// Maps one English label to Spanish. Matching is exact and case-sensitive on the whole string,
    /// so "main menu", or "Reset" with a trailing space, stays English; for example "Load Game"
    /// becomes "Cargar partida".
    /// </summary>
    string translateSPA(string val)
    {
		// Starting from the input means an unmatched label falls through the switch and comes back
		// unchanged.
		string final = val;
        switch (val)
        {
            case "Main Menu":
                final = "menú principal";
                break;
            case "Create New Game":
                final = "Crear nuevo juego";
                break;
            case "Reset":
                final = "Reiniciar";
                break;
            case "Load Game":
                final = "Cargar partida";
                break;
            case "Save & Try It":
                final = "Guardar y Inténtelo";
                break;
            case "Delete Game":
                final = "eliminar juego";
                break;
            // The level labels get the same Spanish text as the game labels above, so editing one
            // entry does not update its counterpart.
            case "Create New Level":
                final = "Crear nuevo juego";
                break;
            case "Load Level":
                final = "Cargar partida";
                break;
            case "Delete Level":
                final = "eliminar juego";
                break;
            case "Player Jump Force":
                final = "Saltar jugador Fuerza";
                break;
            case "Load Demo":
                final = "Cargar demo";
                break;
            case "Working On Level":
                final = "En el nivel de trabajo";
                break;
            case "Publish":
                final = "Publicar";
                break;
            case "UN-Publish":
                final = "despublicación";
                break;
            case "Create New Race":
                final = "Crear Nueva Raza";
                break;
            case "Set Sky":
                final = "Ajuste del cielo";
                break;
            case "Delete All":
                final = "Eliminar todos";
                break;
            case "Set Ground":
                final = "Planta establecer";
                break;
            // A long label like this one matches only when the button text is this exact sentence,
            // including its capitalisation.
            case "Remove Advertising And Speed UP The Game":
                final = "Eliminar propaganda y acelerar el juego";
                break;
            case "Language Just Some Translations":
                final = "Lengua A sólo algunas traducciones";
                break;
            case "Our Others Games":
                final = "Nuestros otros Juegos";
                break;
        }
        return final;
    }

    /// <summary>
    /// The same lookup for Portuguese, selected by "por"; for example "Delete All" returns "apagar
    /// tudo", and any phrase not listed is returned unchanged.
    /// </summary>
    string translatePOR(string val)
    {
		string final = val;
        switch (val)
        {
            case "Main Menu":
                final = "Menu principal";
                break;
            case "Create New Game":
                final = "Criar Novo Jogo";
                break;
            case "Reset":
                final = "Reiniciar";
                break;
            case "Load Game":
                final = "Carregar jogo";
                break;
            case "Save & Try It":
                final = "Salvar e experimentá-lo";
                break;
            case "Delete Game":
                final = "excluir Jogo";
                break;
            // As in the Spanish table, the level entries map to the same text as the game entries.
            case "Create New Level":
                final = "Criar Novo Jogo";
                break;
            case "Load Level":
                final = "Carregar jogo";
                break;
            case "Delete Level":
                final = "excluir Jogo";
                break;
            case "Player Jump Force":
                final = "Jogador Ir Força";
                break;
            case "Load Demo":
                final = "carga de demonstração";
                break;
            case "Working On Level":
                final = "Trabalho Em Nível";
                break;
            case "Publish":
                final = "Publicar";
                break;
            case "UN-Publish":
                final = "despublicar";
                break;
            case "Create New Race":
                final = "Criar Nova Raça";
                break;
            case "Set Sky":
                final = "definir Céu";
                break;
            case "Delete All":
                final = "apagar tudo";
                break;
            case "Set Ground":
                final = "Defina-do-chão";
                break;
            case "Remove Advertising And Speed UP The Game":
                final = "Remover Publicidade e acelerar o jogo";
                break;
            case "Language Just Some Translations":
                final = "Língua Apenas algumas traduções";
                break;
            case "Our Others Games":
                final = "Nossos Outros Jogos";
                break;
        }
        return final;
    }

    /// <summary>
    /// The same lookup for Russian, selected by "rus". The returned strings are in Cyrillic, so the
    /// label's font must contain those glyphs for the text to show.
    /// </summary>
    string translateRUS(string val)
    {
		string final = val;
        switch (val)
        {
            case "Main Menu":
                final = "Главное меню";
                break;
            case "Create New Game":
                final = "Создать новую игру";
                break;
            case "Reset":
                final = "Сброс";
                break;
            case "Load Game":
                final = "Загрузить игру";
                break;
            case "Save & Try It":
                final = "Сохранить и попробовать";
                break;
            case "Delete Game":
                final = "Удалить игру";
                break;
            case "Create New Level":
                final = "Создать новую игру";
                break;
            case "Load Level":
                final = "Загрузить игру";
                break;
            case "Delete Level":
                final = "Удалить игру";
                break;
            case "Player Jump Force":
                final = "Игрок Перейти Force";
                break;
            case "Load Demo":
                final = "Загрузить демо";
                break;
            case "Working On Level":
                final = "Работа на текущем уровне";
                break;
            case "Publish":
                final = "Публиковать";
                break;
            case "UN-Publish":
                final = "Отменить публикацию";
                break;
            case "Create New Race":
                final = "Создать новый гонку";
                break;
            case "Set Sky":
                final = "Установить небо";
                break;
            case "Delete All":
                final = "Удалить все";
                break;
            case "Set Ground":
                final = "Набор заземления";
                break;
            case "Remove Advertising And Speed UP The Game":
                final = "Удалить Реклама и ускорить игру";
                break;
            case "Language Just Some Translations":
                final = "Язык только некоторые Переводы";
                break;
            // A new phrase needs a case in each of the three methods; a phrase left out of one
            // table stays English in that language.
            case "Our Others Games":
                final = "Наши Другие Игры";
                break;
        }
        return final;
    }


}
