/*
 * Turns a false condition into a ValidationException carrying the given message; a true condition
 * returns normally.
 */
namespace ObriMex.Utils
{
    public class Validator
    {
        public static void Check(bool condition, string errorMessage)
        {
            if (!condition)
            {
                throw new ValidationException(errorMessage);
            }
        }
    }
}
