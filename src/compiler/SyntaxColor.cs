/*
 * Defines token categories for syntax colouring and a node that tags a run of characters with one
 * category, located by a start line index, a start character index and a character count.
 */
namespace compiler
{
    public enum COLOR_TYPE
    {
        
        COLOR_IDENT = 0,
        
        COLOR_KEYWORD = 1,
        
        COLOR_FUNC = 2,
        
        COLOR_OPERATOR = 3,
        
        COLOR_OUTPUT = 4,
        
        COLOR_ASSIGN = 5,
        
        COLOR_DELIM = 6,
        
        COLOR_ATTRIBUTE = 7,
        
        COLOR_STRING = 8,
        
        COLOR_NUMBER = 9,
        
        COLOR_COMMENT = 10,
        
        COLOR_UNKNOW = 11,
    }
    
    /// <summary>
    /// A default node has type COLOR_IDENT, because that member is 0.
    /// </summary>
    public struct syntaxColorNode {
        
        public COLOR_TYPE type;
        
        public int startLineIndex;
        
        public int startCharIndex;
        
        public int charCount;
    }
}
