/*
 * On-screen keyboard that builds a string one character at a time and reports it through two
 * delegates: onUpdateInput after each key or backspace, and onDoneInput when done is pressed with
 * at least the minimum length. Letter keys follow a shift toggle that stays on until pressed again
 * and also switches the tk2d key sprites; digits ignore it. Start resets the limits, the space
 * setting and shift, so Set_InputMinMax and Enable_Space only last when called after Start.
 */
using UnityEngine;

public class engKeyboard : MonoBehaviour {

	public delegate void delegateUpdateInput(string str);
	public delegate void delegateDone(string str);

	public delegateUpdateInput onUpdateInput;
	public delegateDone onDoneInput;

	/// <summary>
	/// Defaults are 3 and 8; a maximum of 0 or less means AddKey applies no length limit.
	/// </summary>
	int m_iInputMin = 3;
	int m_iInputMax = 8;
	string m_strInput = string.Empty;
	int m_iShift = 0;

	bool m_bInputSpace = false;

	// Use this for initialization
	void Start () 
	{
		m_iShift = 0;
		m_iInputMin = 3;
		m_iInputMax = 8;
		m_bInputSpace = false;
		m_strInput = string.Empty;

		SetKeyImage();
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sprite names are the key letter plus the shift state, as in btn_input_a0 or btn_input_a1.
	/// Objects key_a to key_z and key_shift must exist in the scene, or GameObject.Find returns
	/// null and GetComponent throws.
	/// </summary>
	void SetKeyImage()
	{
		char ch = 'a';
		for(int i = 0; i < 26; i++)
		{
			tk2dSprite sp = GameObject.Find ("key_" + ch).GetComponent<tk2dSprite>();
			sp.SetSprite("btn_input_" + ch + "" + m_iShift);
			// Incrementing the char walks from a to z in 26 steps.
			ch++;
		}
		tk2dSprite sprite = GameObject.Find ("key_shift").GetComponent<tk2dSprite>();
		sprite.SetSprite("btn_input_shift" + m_iShift);
	}

	public void Enable_Space(bool bSpace)
	{
		m_bInputSpace = bSpace;
	}

	public void Set_InputMinMax(int iMin, int iMax)
	{
		m_iInputMin = iMin;
		m_iInputMax = iMax;
	}
	
	void Input_shift()
	{
		if(m_iShift == 0)
		{
			m_iShift = 1;
		}
		else
		{
		    m_iShift = 0;
		}
		SetKeyImage();
	}

	public string GetInputString()
	{
		return m_strInput;
	}

	/// <summary>
	/// Nothing happens below the minimum. There is no maximum check here because AddKey already
	/// enforces it.
	/// </summary>
	void Input_done()
	{
		if(m_iInputMin <= m_strInput.Length)
		{
			if(onDoneInput != null)
			{
				onDoneInput(m_strInput);
			}
		}
	}

	/// <summary>
	/// Empty input returns without calling onUpdateInput.
	/// </summary>
	void Input_back()
	{
		if(m_strInput.Length <= 0)
		{
			return;
		}
		m_strInput = m_strInput.Remove(m_strInput.Length - 1);
		if(onUpdateInput != null)
		{
			onUpdateInput(m_strInput);
		}
	}

	/// <summary>
	/// Space is ignored unless Enable_Space(true) was called after Start.
	/// </summary>
	void Input_space()
	{
		if(m_bInputSpace)
		{
			AddKey(' ');
		}
	}

	/// <summary>
	/// Appends only when no limit is set or the string is shorter than the maximum, but
	/// onUpdateInput fires either way. Example with a maximum of 8: at 7 characters the key is
	/// added, at 8 it is dropped and listeners get the unchanged 8-character string.
	/// </summary>
	void AddKey(char ch)
	{
		if((m_iInputMax <= 0) || ( m_iInputMax > m_strInput.Length))
		{
			m_strInput += ch;
		}
		if(onUpdateInput != null)
		{
			onUpdateInput(m_strInput);
		}
	}
	
	void Input_0()
	{
		AddKey('0');
	}
	
	void Input_1()	
	{
		AddKey('1');
	}
	
	void Input_2()	
	{
		AddKey('2');
	}
	
	void Input_3()	
	{
		AddKey('3');
	}
	
	void Input_4()	
	{
		AddKey('4');
	}
	
	void Input_5()	
	{
		AddKey('5');
	}
	
	void Input_6()	
	{
		AddKey('6');
	}
	
	void Input_7()	
	{
		AddKey('7');
	}
	
	void Input_8()	
	{
		AddKey('8');
	}
	
	void Input_9()	
	{
		AddKey('9');
	}
	
	/// <summary>
	/// Each letter handler picks lower or upper case from m_iShift; shift is not cleared after a
	/// letter.
	/// </summary>
	void Input_a()	
	{
		if(m_iShift == 0)
		{
			AddKey('a');
		}
		else
		{
			AddKey('A');
		}
	}
	
	void Input_b()	
	{
		if(m_iShift == 0)
		{
			AddKey('b');
		}
		else
		{
			AddKey('B');
		}
	}
	
	void Input_c()
	{
		if(m_iShift == 0)
		{
			AddKey('c');
		}
		else
		{
			AddKey('C');
		}
	}
	
	void Input_d()
	{
		if(m_iShift == 0)
		{
			AddKey('d');
		}
		else
		{
			AddKey('D');
		}
	}
	
	void Input_e() 
	{
		if(m_iShift == 0)
		{
			AddKey('e');
		}
		else
		{
			AddKey('E');
		}
	}
	
	void Input_f()	
	{
		if(m_iShift == 0)
		{
			AddKey('f');
		}
		else
		{
			AddKey('F');
		}
	}
	
	void Input_g()	
	{
		if(m_iShift == 0)
		{
			AddKey('g');
		}
		else
		{
			AddKey('G');
		}
	}
	
	void Input_h()	
	{
		if(m_iShift == 0)
		{
			AddKey('h');
		}
		else
		{
			AddKey('H');
		}
	}
	
	void Input_i()	
	{
		if(m_iShift == 0)
		{
			AddKey('i');
		}
		else
		{
			AddKey('I');
		}
	}
	
	void Input_j()	
	{
		if(m_iShift == 0)
		{
			AddKey('j');
		}
		else
		{
			AddKey('J');
		}
	}
	
	void Input_k()	
	{
		if(m_iShift == 0)
		{
			AddKey('k');
		}
		else
		{
			AddKey('K');
		}
	}
	
	void Input_l()	
	{
		if(m_iShift == 0)
		{
			AddKey('l');
		}
		else
		{
			AddKey('L');
		}
	}
	
	void Input_m()	
	{
		if(m_iShift == 0)
		{
			AddKey('m');
		}
		else
		{
			AddKey('M');
		}
	}
	
	void Input_n()	
	{
		if(m_iShift == 0)
		{
			AddKey('n');
		}
		else
		{
			AddKey('N');
		}
	}
	
	void Input_o()
	{
		if(m_iShift == 0)
		{
			AddKey('o');
		}
		else
		{
			AddKey('O');
		}
	}
	
	void Input_p()
	{
		if(m_iShift == 0)
		{
			AddKey('p');
		}
		else
		{
			AddKey('P');
		}
	}
	
	void Input_q()
	{
		if(m_iShift == 0)
		{
			AddKey('q');
		}
		else
		{
			AddKey('Q');
		}
	}
	
	void Input_r()
	{
		if(m_iShift == 0)
		{
			AddKey('r');
		}
		else
		{
			AddKey('R');
		}
	}
	
	void Input_s()
	{
		if(m_iShift == 0)
		{
			AddKey('s');
		}
		else
		{
			AddKey('S');
		}
	}
	
	void Input_t()
	{
		if(m_iShift == 0)
		{
			AddKey('t');
		}
		else
		{
			AddKey('T');
		}
	}
	
	void Input_u()
	{
		if(m_iShift == 0)
		{
			AddKey('u');
		}
		else
		{
			AddKey('U');
		}
	}
	
	void Input_v()
	{
		if(m_iShift == 0)
		{
			AddKey('v');
		}
		else
		{
			AddKey('V');
		}
	}
	
	void Input_w()
	{
		if(m_iShift == 0)
		{
			AddKey('w');
		}
		else
		{
			AddKey('W');
		}
	}
	
	void Input_x()
	{
		if(m_iShift == 0)
		{
			AddKey('x');
		}
		else
		{
			AddKey('X');
		}
	}
	
	void Input_y()
	{
		if(m_iShift == 0)
		{
			AddKey('y');
		}
		else
		{
			AddKey('Y');
		}
	}
	
	void Input_z()
	{
		if(m_iShift == 0)
		{
			AddKey('z');
		}
		else
		{
			AddKey('Z');
		}
	}
}
