// Stand-in for the Firebase.Auth namespace, which the trivia code imports and does not use.
namespace Firebase.Auth
{
    public class FirebaseAuthProvider
    {
    }
}
