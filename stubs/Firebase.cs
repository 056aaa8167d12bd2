// Stand-in for Firebase and Firebase.Database: GameData names the namespaces and calls nothing in them, so each holds
// only an empty marker that makes the namespace exist.
namespace Firebase { internal class FirebaseApp { } }
namespace Firebase.Database { internal class FirebaseDatabase { } }
