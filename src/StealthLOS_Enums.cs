using UnityEngine.SceneManagement;
