/*
 * Types an array of strings one character at a time into a TextMesh that it adds itself. After
 * delay runs out and while startTyping is set, FixedUpdate adds one letter every MAXTIMER seconds,
 * ends each string with a newline and stops after the last string.
 */
using UnityEngine;

public class TextTyper : MonoBehaviour {

    public float delay;
    public string[] toType;
    TextMesh stringMesh;
    MeshRenderer textRender;
    public Font realFont;
    public FontStyle _fontStyle = FontStyle.Normal;
    public int size;
    private int currentLetter = 0;
    public bool startTyping = false;
    private float typeTimer = 0f;
    public float MAXTIMER = 1f;
    private int currentArr = 0;

    void Awake()
    {
        startTyping = false;
        currentLetter = 0;
        currentArr = 0;
        // The inspector value is overwritten here, so Start always applies Normal.
        _fontStyle = FontStyle.Normal;
        stringMesh = gameObject.AddComponent<TextMesh>();
        textRender = gameObject.AddComponent<MeshRenderer>();
    }
    
	// Use this for initialization
	void Start () {

        // Start runs after Awake, so the TextMesh and MeshRenderer added there already exist.
        stringMesh.font = realFont;
        stringMesh.fontStyle = _fontStyle;
        stringMesh.fontSize = size;

        textRender.material = realFont.material;

	}
	
    void FixedUpdate()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
        }
        else
        {
            if (startTyping)
            {
                if (typeTimer <= 0f)
                {
                    // A finished string moves on to the next one on the following tick without
                    // waiting for the timer; an empty string is skipped with no newline.
                    if (currentLetter >= toType[currentArr].Length)
                    {
                        currentLetter = 0;
                        currentArr++;
                        if (currentArr >= toType.Length)
                        {
                            startTyping = false;
                        }
                    }
                    else
                    {
                        stringMesh.text += toType[currentArr].Substring(currentLetter, 1);
                        currentLetter++;
                        if (currentLetter >= toType[currentArr].Length)
                        {
                            stringMesh.text += "\n";
                        }
                        typeTimer = MAXTIMER;
                    }
                }
                else
                {
                    typeTimer -= Time.deltaTime;
                }
            }
        }
    }
}
