/*
 * Builds a settings menu from a per-language text file and keeps Unity quality, audio and control
 * settings in step with PlayerPrefs. Start loads the lines, relabels the UI, then fills each
 * dropdown and slider in turn. Each loader applies the saved value when its key exists; otherwise
 * it reads Unity's current setting, shows it and saves it. Only then does it attach the change
 * listener. Dropdown indices are translated to engine values: anti-aliasing 0/2/4/8 samples,
 * shadows Disable/HardOnly/All, shadow resolution Low to VeryHigh. A graphics level change
 * re-reads the four dependent settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// # Settings #

public class Settings : MonoBehaviour
{

    // Dropdowns:
    [Header("Dropdowns")]
    [SerializeField] protected Dropdown graphics_Dropdown;
    /// <summary>
    /// Its index is used directly as QualitySettings.masterTextureLimit.
    /// </summary>
    [SerializeField] protected Dropdown textureQuality_Dropdown;
    /// <summary>
    /// Its index 0–3 stands for 0, 2, 4 or 8 anti-aliasing samples; PlayerPrefs stores the sample
    /// count, not the index.
    /// </summary>
    [SerializeField] protected Dropdown antiAliasing_Dropdown;
    /// <summary>
    /// Index 0 disables shadows and also hides the shadow resolution panel.
    /// </summary>
    [SerializeField] protected Dropdown shadows_Dropdows;
    [SerializeField] protected Dropdown shadowsResolution_Dropdown;
    /// <summary>
    /// Its index picks which on-screen steering controls ControlValue shows.
    /// </summary>
    [SerializeField] protected Dropdown controls_Dropdown;

    // Panel:
    [Header("Panel")]
    [SerializeField] protected Image panelShadowsResolution_Panel;

    // Sliders:
    [Header("Sliders")]
    [SerializeField] public Slider sensitivity_Slider;
    /// <summary>
    /// Shows the sensitivity slider as a whole percentage, rounded down.
    /// </summary>
    [SerializeField] protected Text sensitivity_Text;
    [SerializeField] protected Slider volume_Slider;
    /// <summary>
    /// Shows the volume slider as a whole percentage, rounded down.
    /// </summary>
    [SerializeField] protected Text volume_Text;

    // Controls:
    [Header("Controls")]
    [SerializeField] protected GameObject volante;
    /// <summary>
    /// Toggled with volante in ControlValue, and only while volante is assigned.
    /// </summary>
    [SerializeField] protected GameObject leftArrow;
    [SerializeField] protected GameObject rightArrow;

    // Texts:
    [Header("Texts")]
    public Text graphics_Text;
    public Text textureQuality_Text;
    public Text antiAliasing_Text;
    public Text shadows_Text;
    public Text shadowsQuality_Text;
    public Text controls_Text;
    public Text sensitivity_Text_Name;
    public Text volume_Text_Name;





    /// <summary>
    /// The loaders run in this order, and each attaches its listener only after setting its initial
    /// value. That way, restoring a saved value does not call the Set handlers, and no handler runs
    /// before every dropdown is filled.
    /// </summary>
    private void Start()
    {
        // Declaração de Lista para Guardar informações do Resources:
        List<string> p_texts;

        // Carregando arquivo de com as configurações em Inglês, Espanhol e Português:
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            // Any system language other than Portuguese or Spanish loads the English file; each
            // '\n'-separated line is one entry.
            TextAsset texts = Resources.Load("settings_portuguese") as TextAsset;
            p_texts = new List<string>(texts.text.Split('\n'));
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            TextAsset texts = Resources.Load("settings_spanish") as TextAsset;
            p_texts = new List<string>(texts.text.Split('\n'));
        }
        else
        {
            TextAsset texts = Resources.Load("settings_english") as TextAsset;
            p_texts = new List<string>(texts.text.Split('\n'));
        }




        // Troca Texto (com a linguagem do jogador):
        RenameTexts(p_texts);




        // Carrega o botão GRAFICOS:
        LoadGraphics(p_texts);




        // Carrega o botão QUALIDADE DE TEXTURA:
        LoadTextureQuality(p_texts);




        // Carrega o botão ANTI ALIASING:
        LoadAntiAliasing(p_texts);




        // Carrega o botão SOMBRAS:
        LoadShadows(p_texts);




        // Carrega o botão QUALIDADE DE SOMBRA:
        LoadShadowsResolution(p_texts);




        // Carrega o botão de CONTROLES:
        LoadControls(p_texts);




        // Carrega o SLIDER SENSIBILIDADE:
        LoadSensitivity();




        // Carrega o SLIDER VOLUME:
        LoadVolume();
    }




    // Renomeando os Textos:
    void RenameTexts(List<string> texts)
    {
        // Labels use indices 0, 4, 9, 14, 18, 23, 27 and 28. Each dropdown label is followed by
        // its option lines, and the last index read is 28, so the file needs at least 29 lines.
        graphics_Text.text = texts[0];
        textureQuality_Text.text = texts[4];
        antiAliasing_Text.text = texts[9];
        shadows_Text.text = texts[14];
        shadowsQuality_Text.text = texts[18];
        controls_Text.text = texts[23];
        sensitivity_Text_Name.text = texts[27];
        volume_Text_Name.text = texts[28];
    }





    // # GRÁFICOS #

    // Carrega Gráficos:
    void LoadGraphics(List<string> texts)
    {
        // Limpa Dropdown Gráficos
        graphics_Dropdown.ClearOptions();

        // Carrega Dropdown com a lingua Portuguesa ou Inglesa
        string[] options = new string[3] { texts[1], texts[2], texts[3] };
        // Dropdown values index into QualitySettings levels, so the option count should match the
        // project's quality levels, or a saved level past the last option is clamped by the dropdown.
        List<Dropdown.OptionData> graphics_options = new List<Dropdown.OptionData>();

        // Creates one OptionData per entry and fills its text, so the dropdown index equals the
        // options array position.
        for (int i = 0; i < options.Length; i++)
        {
            graphics_options.Add(new Dropdown.OptionData());
            graphics_options[i].text = options[i];
        }

        graphics_Dropdown.AddOptions(graphics_options);




        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Graphics") == true)
        {
            // The saved level is shown first and then applied from the dropdown's value, so the
            // level set matches what the dropdown accepted.
            graphics_Dropdown.value = PlayerPrefs.GetInt("Graphics");

            QualitySettings.SetQualityLevel(graphics_Dropdown.value);
        }
        else
        {
            // With no saved key, the engine's current quality level is shown and stored as the
            // saved choice.
            graphics_Dropdown.value = QualitySettings.GetQualityLevel();
            PlayerPrefs.SetInt("Graphics", QualitySettings.GetQualityLevel());
        }




        // Listener:
        graphics_Dropdown.onValueChanged.AddListener(delegate { SetGraphics(); });
    }



    // Função Gráficos:
    void SetGraphics()
    {
        // A new quality level brings its own texture, anti-aliasing and shadow values. The Get
        // calls after it read those back into the dropdowns and PlayerPrefs, so they replace
        // earlier individual choices. Their listeners are attached by now, so setting each
        // dropdown value can fire its Set handler with the same value.
        QualitySettings.SetQualityLevel(graphics_Dropdown.value);
        PlayerPrefs.SetInt("Graphics", graphics_Dropdown.value);

        GetTextureQuality();
        GetAntiAliasing();
        GetShadows();
        GetShadowsResolution();
    }





    // # QUALIDADE DE TEXTURAS #

    // Carrega Qualidade de Textura:
    void LoadTextureQuality(List<string> texts)
    {
        // Carrega em Portugues ou Inglês
        List<Dropdown.OptionData> textureLimit_options = new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(texts[5]),
            new Dropdown.OptionData(texts[6]),
            new Dropdown.OptionData(texts[7]),
            new Dropdown.OptionData(texts[8])
        };


        // Limpa Dropdown (para Texturas):
        textureQuality_Dropdown.ClearOptions();

        // Adiciona as opções
        textureQuality_Dropdown.AddOptions(textureLimit_options);

        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Texture_Quality") == true)
        {
            // Saved index is applied unchanged as the texture limit; options 5 to 8 therefore run
            // from full resolution down.
            textureQuality_Dropdown.value = PlayerPrefs.GetInt("Texture_Quality");
            QualitySettings.masterTextureLimit = textureQuality_Dropdown.value;
        }
        else
        {
            // No saved key: the dropdown and the key are filled from the engine's current texture
            // limit.
            GetTextureQuality();
        }



        // Listener:
        textureQuality_Dropdown.onValueChanged.AddListener(delegate { SetTextureQuality(); });
    }



    // Função Texturas:
    void SetTextureQuality()
    {
        // masterTextureLimit 0 uses full-size textures, and each step up halves them; index 2, for
        // example, gives quarter size.
        QualitySettings.masterTextureLimit = textureQuality_Dropdown.value;
        PlayerPrefs.SetInt("Texture_Quality", textureQuality_Dropdown.value);
    }



    // Pega a Qualidade de Textura do Unity:
    void GetTextureQuality()
    {
        // Reads the engine value into the dropdown and saves the dropdown's resulting value.
        textureQuality_Dropdown.value = QualitySettings.masterTextureLimit;
        PlayerPrefs.SetInt("Texture_Quality", textureQuality_Dropdown.value);
    }





    // # ANTI ALIASING #

    // Carrega Anti Aliasing:
    void LoadAntiAliasing(List<string> texts)
    {
        // Carrega em Portugues ou Inglês
        List<Dropdown.OptionData> antiAliasing_Options = new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(texts[10]),
            new Dropdown.OptionData(texts[11]),
            new Dropdown.OptionData(texts[12]),
            new Dropdown.OptionData(texts[13])
        };


        // Limpa Dropdown
        antiAliasing_Dropdown.ClearOptions();

        // Adiciona as opções
        antiAliasing_Dropdown.AddOptions(antiAliasing_Options);



        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Anti_Aliasing") == true)
        {
            // The saved value is a sample count, set on QualitySettings as is and then mapped back
            // to an index. Example: 4 gives index 2. A count outside 0/2/4/8 leaves the dropdown
            // value unchanged.
            int m_antiAliasing_Index = PlayerPrefs.GetInt("Anti_Aliasing");

            QualitySettings.antiAliasing = m_antiAliasing_Index;

            if (m_antiAliasing_Index == 0) antiAliasing_Dropdown.value = 0;
            else if (m_antiAliasing_Index == 2) antiAliasing_Dropdown.value = 1;
            else if (m_antiAliasing_Index == 4) antiAliasing_Dropdown.value = 2;
            else if (m_antiAliasing_Index == 8) antiAliasing_Dropdown.value = 3;
        }
        else
        {
            GetAntiAliasing();
        }




        // Listener:
        antiAliasing_Dropdown.onValueChanged.AddListener(delegate { SetAntiAliasing(); });
    }



    // Função AntiAliasing:
    void SetAntiAliasing()
    {
        int antiAliasing_Index = antiAliasing_Dropdown.value;

        // Index to sample count: 0→0, 1→2, 2→4, 3→8. The count, not the index, is then saved, so
        // index 3 stores 8.
        if (antiAliasing_Index == 0) QualitySettings.antiAliasing = 0;
        else if (antiAliasing_Index == 1) QualitySettings.antiAliasing = 2;
        else if (antiAliasing_Index == 2) QualitySettings.antiAliasing = 4;
        else if (antiAliasing_Index == 3) QualitySettings.antiAliasing = 8;

        PlayerPrefs.SetInt("Anti_Aliasing", QualitySettings.antiAliasing);
    }



    // Pega o AntiAliasing do Unity:
    void GetAntiAliasing()
    {
        // Engine sample count to index, using the same 0/2/4/8 table as the saved branch. The raw
        // count is saved, so the key always holds a sample count.
        int m_antiAliasing_Index = QualitySettings.antiAliasing;

        if (m_antiAliasing_Index == 0) antiAliasing_Dropdown.value = 0;
        else if (m_antiAliasing_Index == 2) antiAliasing_Dropdown.value = 1;
        else if (m_antiAliasing_Index == 4) antiAliasing_Dropdown.value = 2;
        else if (m_antiAliasing_Index == 8) antiAliasing_Dropdown.value = 3;


        PlayerPrefs.SetInt("Anti_Aliasing", m_antiAliasing_Index);
    }





    // # SOMBRAS #

    // Carrega Sombras:
    void LoadShadows(List<string> texts)
    {
        // Carrega em Portugues ou Inglês
        List<Dropdown.OptionData> shadows_Options = new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(texts[15]),
            new Dropdown.OptionData(texts[16]),
            new Dropdown.OptionData(texts[17])
        };


        // Limpa Dropdown
        shadows_Dropdows.ClearOptions();

        // Adiciona as opções
        shadows_Dropdows.AddOptions(shadows_Options);



        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Shadows") == true)
        {
            // Shadows are saved as the index itself, 0 Disable, 1 HardOnly, 2 All; other saved
            // values only set the dropdown.
            int m_shadows_Index = PlayerPrefs.GetInt("Shadows");
            shadows_Dropdows.value = m_shadows_Index;


            if (m_shadows_Index == 0) QualitySettings.shadows = ShadowQuality.Disable;
            else if (m_shadows_Index == 1) QualitySettings.shadows = ShadowQuality.HardOnly;
            else if (m_shadows_Index == 2) QualitySettings.shadows = ShadowQuality.All;
        }
        else
        {
            // No saved key: the dropdown and the key are filled from the engine's current shadow
            // mode.
            GetShadows();
        }




        // Shadows_Resolution Status
        if (shadows_Dropdows.value == 0)
        {
            // Checked after the value is set, so the resolution panel starts hidden whenever
            // shadows load as disabled.
            panelShadowsResolution_Panel.gameObject.SetActive(false);
        }
        else
        {
            panelShadowsResolution_Panel.gameObject.SetActive(true);
        }



        // Listener:
        shadows_Dropdows.onValueChanged.AddListener(delegate { SetShadows(); });
    }



    // Função Sombras:
    void SetShadows()
    {
        // Maps index to shadow mode, saves the index, then shows or hides the resolution panel to
        // match.
        switch (shadows_Dropdows.value)
        {
            case 0:
                QualitySettings.shadows = ShadowQuality.Disable;
                break;

            case 1:
                QualitySettings.shadows = ShadowQuality.HardOnly;
                break;

            case 2:
                QualitySettings.shadows = ShadowQuality.All;
                break;
        }

        PlayerPrefs.SetInt("Shadows", shadows_Dropdows.value);

        // Shadows_Resolution Status
        if (shadows_Dropdows.value == 0)
        {
            panelShadowsResolution_Panel.gameObject.SetActive(false);
        }
        else
        {
            panelShadowsResolution_Panel.gameObject.SetActive(true);
        }
    }



    // Pega o Sombras do Unity:
    void GetShadows()
    {
        // Engine shadow mode to index; the index is saved, matching the format the saved branch of
        // LoadShadows reads.
        switch (QualitySettings.shadows)
        {
            case ShadowQuality.Disable:
                shadows_Dropdows.value = 0;
                break;

            case ShadowQuality.HardOnly:
                shadows_Dropdows.value = 1;
                break;

            case ShadowQuality.All:
                shadows_Dropdows.value = 2;
                break;
        }

        PlayerPrefs.SetInt("Shadows", shadows_Dropdows.value);
    }





    // # QUALIDADE DE SOMBRAS #

    // Carrega Qualidade de Sombras:
    void LoadShadowsResolution(List<string> texts)
    {
        // Carrega em Portugues ou Inglês
        List<Dropdown.OptionData> shadowsResolution_Options = new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(texts[19]),
            new Dropdown.OptionData(texts[20]),
            new Dropdown.OptionData(texts[21]),
            new Dropdown.OptionData(texts[22]),
        };


        // Limpa Dropdown
        shadowsResolution_Dropdown.ClearOptions();

        // Adiciona as opções
        shadowsResolution_Dropdown.AddOptions(shadowsResolution_Options);



        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Shadows_Resolution") == true)
        {
            // Saved index is shown, then the dropdown's value picks the resolution: 0 Low, 1
            // Medium, 2 High, 3 VeryHigh.
            shadowsResolution_Dropdown.value = PlayerPrefs.GetInt("Shadows_Resolution");

            switch (shadowsResolution_Dropdown.value)
            {
                case 0:
                    QualitySettings.shadowResolution = ShadowResolution.Low;
                    break;
                case 1:
                    QualitySettings.shadowResolution = ShadowResolution.Medium;
                    break;
                case 2:
                    QualitySettings.shadowResolution = ShadowResolution.High;
                    break;
                case 3:
                    QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                    break;
            }
        }
        else
        {
            // No saved key: the dropdown and the key are filled from the engine's current shadow
            // resolution.
            GetShadowsResolution();
        }


        
        // Listener:
        shadowsResolution_Dropdown.onValueChanged.AddListener(delegate { SetShadowsResolution(); });
    }



    // Função Qualidade de Sombras:
    void SetShadowsResolution()
    {
        // Same index-to-resolution table as the saved branch of LoadShadowsResolution; the index
        // is what gets saved.
        switch (shadowsResolution_Dropdown.value)
        {
            case 0:
                QualitySettings.shadowResolution = ShadowResolution.Low;
                break;
            case 1:
                QualitySettings.shadowResolution = ShadowResolution.Medium;
                break;
            case 2:
                QualitySettings.shadowResolution = ShadowResolution.High;
                break;
            case 3:
                QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                break;
        }

        PlayerPrefs.SetInt("Shadows_Resolution", shadowsResolution_Dropdown.value);
    }



    // Pega a Qualidade de Sombras do Unity:
    void GetShadowsResolution()
    {
        // Engine resolution to index; a value outside the four listed cases leaves the dropdown as
        // it was before saving.
        switch (QualitySettings.shadowResolution)
        {
            case ShadowResolution.Low:
                shadowsResolution_Dropdown.value = 0;
                break;
            case ShadowResolution.Medium:
                shadowsResolution_Dropdown.value = 1;
                break;
            case ShadowResolution.High:
                shadowsResolution_Dropdown.value = 2;
                break;
            case ShadowResolution.VeryHigh:
                shadowsResolution_Dropdown.value = 3;
                break;
        }

        PlayerPrefs.SetInt("Shadows_Resolution", shadowsResolution_Dropdown.value);
    }





    // # CONTROLES TIPOS #

    // Carrega Controles:
    void LoadControls(List<string> texts)
    {
        // Carrega em Portugues ou Inglês
        List<Dropdown.OptionData> controls_Options = new List<Dropdown.OptionData>
        {
            new Dropdown.OptionData(texts[24]),
            new Dropdown.OptionData(texts[25]),
            new Dropdown.OptionData(texts[26])
        };




        // Limpa Dropdown
        controls_Dropdown.ClearOptions();

        // Adiciona as opções
        controls_Dropdown.AddOptions(controls_Options);



        // Abri as opções salvas ou do Unity:
        if (PlayerPrefs.HasKey("Controls") == true)
        {
            // The saved index drives both the dropdown and the visible controls.
            int m_controls_Index = PlayerPrefs.GetInt("Controls");
            controls_Dropdown.value = m_controls_Index;
            ControlValue(m_controls_Index);
        }
        else
        {
            // With no saved key, the value the dropdown holds after being filled is applied and
            // saved.
            ControlValue(controls_Dropdown.value);
            PlayerPrefs.SetInt("Controls", controls_Dropdown.value);
        }



        // Listener:
        controls_Dropdown.onValueChanged.AddListener(delegate { SetControls(); });
    }



    // Função Controles:
    void SetControls()
    {
        // Saves first, then updates which controls are visible.
        int m_controls_Index = controls_Dropdown.value;

        PlayerPrefs.SetInt("Controls", m_controls_Index);

        ControlValue(m_controls_Index);
    }




    /// <summary>
    /// 0 shows only the arrows, 1 only volante, 2 hides all three; any other value changes nothing.
    /// Does nothing when volante is unassigned.
    /// </summary>
    void ControlValue(int value)
    {
        if (volante != null)
        {
            if (value == 0)
            {
                volante.SetActive(false);
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
            }
            else if (value == 1)
            {
                volante.SetActive(true);
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
            }
            else if (value == 2)
            {
                volante.SetActive(false);
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
            }
        }
    }





    // # SENSIBILIDADE #

    // Carrega o Slider SENSIBILIDADE:
    void LoadSensitivity()
    {
        // Example: a saved 0.456 shows "45%"; with no saved key the default is 1, shown as "100%"
        // and saved.
        if (PlayerPrefs.HasKey("Sensitivity") == true)
        {
            sensitivity_Slider.value = PlayerPrefs.GetFloat("Sensitivity");
            sensitivity_Text.text = Mathf.FloorToInt(sensitivity_Slider.value * 100) + "%";
        }
        else
        {
            sensitivity_Slider.value = 1;
            sensitivity_Text.text = Mathf.FloorToInt(sensitivity_Slider.value * 100) + "%";
            PlayerPrefs.SetFloat("Sensitivity", sensitivity_Slider.value);
        }


        // Listener:
        sensitivity_Slider.onValueChanged.AddListener(delegate { SetSensitivity(); });
    }



    // Função SENSIBILIDADE:
    void SetSensitivity()
    {
        // Updates the label and the saved value on every slider move.
        sensitivity_Text.text = Mathf.FloorToInt(sensitivity_Slider.value * 100) + "%";

        PlayerPrefs.SetFloat("Sensitivity", sensitivity_Slider.value);
    }





    // # VOLUME #

    // Carrega o Slider VOLUME
    void LoadVolume()
    {
        // The saved volume goes to AudioListener first and the slider copies it. The slider is set
        // before its listener exists, so SetVolume is not called here.
        if (PlayerPrefs.HasKey("Volume") == true)
        {
            AudioListener.volume = PlayerPrefs.GetFloat("Volume");
            volume_Slider.value = AudioListener.volume;
            volume_Text.text = Mathf.FloorToInt(volume_Slider.value * 100) + "%";
        }
        else
        {
            // No saved key: the slider starts at the engine's current volume, which is also saved.
            volume_Slider.value = AudioListener.volume;
            volume_Text.text = Mathf.FloorToInt(volume_Slider.value * 100) + "%";
            PlayerPrefs.SetFloat("Volume", volume_Slider.value);
        }



        // Listener:
        volume_Slider.onValueChanged.AddListener(delegate { SetVolume(); });
    }



    // Função Volume:
    void SetVolume()
    {
        // Applies the volume at once and saves it; for example 0.75 shows "75%".
        AudioListener.volume = volume_Slider.value;

        PlayerPrefs.SetFloat("Volume", volume_Slider.value);

        volume_Text.text = Mathf.FloorToInt(volume_Slider.value * 100) + "%";
    }
}
