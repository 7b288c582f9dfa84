public class Menu_SubMenuSc : UnityEngine.MonoBehaviour
{
}
