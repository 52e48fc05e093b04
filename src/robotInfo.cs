/*
 * Keeps one robot's stats, upgrade levels, unlock state, play time and found pieces, and stores
 * the progress part in PlayerPrefs under robot_name + "_upgrades". Start calls loadProgress, so
 * stored values replace the Inspector values once the scene runs. saveProgress writes the
 * underscore-separated layout that loadProgress reads back. pieceUnlocked and unlockRobot change
 * state and save straight away, so robot_name must be set before any of these run.
 */
using System;
using UnityEngine;
public class robotInfo : MonoBehaviour
{
    public float speed = 0.5f;
    public float damage = 0.5f;
    public float armor = 0.5f;
    public int unlock_mission = 15;
    public int upgrade_price = 250;
    public string robot_name;
    public int jetpack_level;
    public int weapon_level;
    public int armor_level;
    public int energy_level;
    public bool unlocked;
    public Animator anim;
    public string unlock_price;
    public float rb_mass = 2.5f;
    public int rb_shoot_type = 1;
    public float rb_speed = 6f;
    public float rb_strafe_speed = 0.1f;
    public float rb_slidespeed = 4f;
    public float rb_jp_gas = 0.05f;
    public float rb_jp_speed = 0.1f;
    public float rb_jp_cost = 40f;
    public float rb_bullet_damage = 25f;
    public float rb_shoot_timeout = 1f;
    public float rb_ss_timer = 0.1f;
    public float rb_ss_complete_timer = 0.18f;
    public float rb_armor_factor = 0.05f;
    public float rb_energy_factor = 0.05f;
    public GameObject rb_model;
    public Animator rb_anim;
    public Animator rb_hit_anim;
    public GameObject[] rb_bullets;
    public Transform[] rb_bullet_spawn;
    public Animator[] rb_bullet_anim;
    public ParticleSystem rb_impact_particle;
    public ParticleSystem rb_land_particle;
    public ParticleSystem rb_sparks_particle;
    public ParticleSystem[] rb_jetpack_particle;
    public ParticleSystem rb_electricity_particle;
    /// <summary>
    /// One int per piece, and pieceUnlocked sets an entry to 1. The array length, set in the
    /// Inspector, decides how many piece fields are written and read back.
    /// </summary>
    public int[] pieces_found;
    public GameObject[] pieces_models;
    public MeshRenderer[] piece_textures;
    public GameObject static_model;
    public Material static_texture;
    public Material locked_texture;
    public int time_played;
    public void Start()
    {
        loadProgress();
    }

    /// <summary>
    /// Builds the record "jetpack_weapon_armor_energy_unlocked_time_pieces...", where the bool
    /// prints as True or False and each piece follows its own underscore. Example: levels 2, 1, 0,
    /// 3, unlocked, time 120 and pieces {1,0,1} give "2_1_0_3_True_120_1_0_1".
    /// </summary>
    public void saveProgress()
    {
        string pieces = string.Empty;
        for (int i = 0; i < this.pieces_found.Length; i++)
        {
            // The first piece gets no leading separator. An empty pieces_found leaves pieces
            // empty, and the record then ends in an underscore.
            if (i == 0)
            {
                pieces += this.pieces_found[i];
            }
            else
            {
                pieces = string.Concat(new object[]
                {
                    pieces,
                    "_",
                    this.pieces_found[i]
                });
            }
        }
        PlayerPrefs.SetString(this.robot_name + "_upgrades", string.Concat(new object[]
        {
            this.jetpack_level,
            "_",
            this.weapon_level,
            "_",
            this.armor_level,
            "_",
            this.energy_level,
            "_",
            this.unlocked,
            "_",
            this.time_played,
            "_",
            pieces
        }));
    }

    public void loadProgress()
    {
        // The static model is hidden whether or not a record exists.
        this.static_model.SetActive(false);
        // A missing key reads back as an empty string, so a robot with no save keeps its Inspector
        // values.
        if (PlayerPrefs.GetString(this.robot_name + "_upgrades") != string.Empty)
        {
            string[] fields = PlayerPrefs.GetString(this.robot_name + "_upgrades").Split(new char[]
            {
                '_'
            });
            // Fields 0 to 3 must be integers, because int.Parse throws on anything else.
            this.jetpack_level = int.Parse(fields[0]);
            this.weapon_level = int.Parse(fields[1]);
            this.armor_level = int.Parse(fields[2]);
            this.energy_level = int.Parse(fields[3]);
            // Only the exact text "True", as saveProgress writes it, unlocks the robot.
            if (fields[4] != null && fields[4] == "True")
            {
                this.unlocked = true;
            }
            else
            {
                this.unlocked = false;
            }
            if (fields[5] != null)
            {
                this.time_played = int.Parse(fields[5]);
            }
            else
            {
                this.time_played = 0;
            }
            // Piece values start at field 6. When the record holds fewer pieces than the array,
            // for example 2 stored for 3 slots, the extra slots keep their current value.
            for (int i = 0; i < this.pieces_found.Length; i++)
            {
                if (fields.Length > i + 6)
                {
                    this.pieces_found[i] = int.Parse(fields[i + 6]);
                }
            }
        }
    }

    /// <summary>
    /// Marks one piece and saves at once. nmb must be a valid index into pieces_found.
    /// </summary>
    public void pieceUnlocked(int nmb)
    {
        this.pieces_found[nmb] = 1;
        this.saveProgress();
    }

    public void unlockRobot()
    {
        this.unlocked = true;
        string aName = string.Empty;
        // Names other than the four listed leave aName empty, and it is still sent.
        if (this.robot_name == "TOY-42")
        {
            aName = "cb_ach_unlock_robot_1";
        }
        else if (this.robot_name == "PGBT-3")
        {
            aName = "cb_ach_unlock_robot_2";
        }
        else if (this.robot_name == "TNK-69")
        {
            aName = "cb_ach_unlock_robot_3";
        }
        else if (this.robot_name == "MGBT-1404")
        {
            aName = "cb_ach_unlock_robot_4";
        }
        gameController.ggc.mh.SendMessage("submitAchievement", aName);
        // Unlocking also marks every piece as found before the single save.
        for (int i = 0; i < this.pieces_found.Length; i++)
        {
            this.pieces_found[i] = 1;
        }
        this.saveProgress();
    }
    public void setPrice(string price)
    {
        unlock_price = price;
    }
}
