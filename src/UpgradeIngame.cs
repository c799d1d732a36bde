/*
 * Presents one of three in-game upgrade choices and applies it when picked. Start fills the title
 * and description from the Boost value set on the component. SelectedBoostAction applies the
 * matching effect through the LifeManipulator on "Tank" or the Controls on "Main Camera". It then
 * hides the upgrade panel held by LifeManipulator, re-enables that panel's animator and sets time
 * scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeIngame : MonoBehaviour
{
    public enum BonusSelection
    {
        Life, Shoot, Speed
    }

    public BonusSelection Boost;

    public Text MainName;
    public Text Desc;

    // Start is called before the first frame update
    void Start()
    {


        if (Boost == BonusSelection.Life)
        {
            MainName.text = "LIFE BOOST";
            Desc.text = "Add 2 permanent life point";

        }
        else if (Boost == BonusSelection.Shoot)
        {
            MainName.text = "SHOOTING SPEED";
            Desc.text = "Shoot 50% more speed";


        }
        else if (Boost == BonusSelection.Speed)
        {
            MainName.text = "SPEED BOOST";
            Desc.text = "Your speed is increase by 1.2";

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only one branch runs, because Boost holds a single value.
    /// </summary>
    public void SelectedBoostAction()
    {
        if (Boost == BonusSelection.Life)
        {
            Life();
        }
        else if (Boost == BonusSelection.Shoot)
        {
            ShootingSpeed();
        }
        else if (Boost == BonusSelection.Speed)
        {
            Speed();
        }

        GameObject.Find("Tank").GetComponent<LifeManipulator>().Upgrade.SetActive(false);
        GameObject.Find("Tank").GetComponent<LifeManipulator>().Upgrade.GetComponent<Animator>().enabled = true;
        // Time resumes after any pick, even for a Boost value outside the three cases.
        Time.timeScale = 1;
    }

    public void Life()
    {
        // Maximum and current life both rise by 2, so the added points arrive filled. UpdateLife
        // is then called to refresh the display.
        GameObject.Find("Tank").GetComponent<LifeManipulator>().MaxLife += 2;
        GameObject.Find("Tank").GetComponent<LifeManipulator>().Life += 2;
        GameObject.Find("Tank").GetComponent<LifeManipulator>().UpdateLife();
    }

    public void ShootingSpeed()
    {
        // Each pick subtracts a flat 0.1 from the default cooldown, so three picks lower it by
        // 0.3.
        GameObject.Find("Main Camera").GetComponent<Controls>().ShootCooldownDefault = GameObject.Find("Main Camera").GetComponent<Controls>().ShootCooldownDefault - 0.1f;
    }

    public void Speed()
    {
        // Movement speed rises by 1 on each pick.
        GameObject.Find("Main Camera").GetComponent<Controls>().Speed ++;
        
    }
}
