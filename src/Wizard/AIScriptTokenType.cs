/*
 * Classifies each token of an AI script expression: numbers, arithmetic and comparison operators,
 * brackets, argument commas, MAX/MIN, OR/AND, and references to functions, argument tags, IDs and
 * variables.
 */
namespace Wizard
{
	public enum AIScriptTokenType
    {
        NUMERIC,  // 数値
        PLUS,    // +
        MINUS,   // -
        MULTI,   // *
        DIV,     // /
        REMAIN,  // %
        LEFT_BLACKET,  // (
        RIGHT_BLACKET,  // )
        COMMA,   // , 関数の引数の区切りに使う
        MORE_THAN, // >
        LESS_THAN, // <
        MORE_EQUAL,  // >=
        LESS_EQUAL,  // <=
        EQUAL,       // ==
        MAX,
        MIN,
        FUNC,     // 関数
        ARG,      // 関数の引数に使用する定数タグ
        ID,       // システムが使用する基本定数(CARD_TYPE ハーフ定数 タグ　target_type)
        VARIABLE, // システムが使用する基本変数
        OR,
        AND,
    }
}
