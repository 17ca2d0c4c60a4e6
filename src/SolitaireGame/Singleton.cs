/*
 * Lazy generic singleton: the first read of Instance builds a T with its parameterless
 * constructor, and later reads return that same object.
 */
namespace SolitaireGame
{
    public class Singleton<T> where T : class, new()
    {
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
        private static T _instance;
    }
}
