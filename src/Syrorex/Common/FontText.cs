using UnityEngine;
using System.Collections.Generic;

namespace Syrorex.Common
{
	//textMesh를 사용하기 위한 컴포넌트
	[RequireComponent(typeof(MeshRenderer))]
	//에디트모드에서도 실행가능
	[ExecuteInEditMode]
	//FontMesh를 사용하기 위해서는 textMesh가 필요함.
	[RequireComponent(typeof(TextMesh))]
	public class FontText : MonoBehaviour
	{
		[System.NonSerialized]
		public int fontIndex = 0;
		public Font[] fontDatas;	//폰트링스트
		private TextMesh textMesh;
		private Material fontMaterial;	//텍스트의 머티리얼
		public string text = string.Empty;	//외부에서 text 접근 가능
		public Color fontColor = Color.black;	// 폰트의 색
		public float lineDesireWidth = 1;		// 원하는 양끝 폭
		private string multiLineText = string.Empty;
		private string oldText = string.Empty;
		private Color oldFontColor = Color.black;
		private float curLineDesireWidth = 1;
		private float oldLineDesireWidth = 1;
		
		private void Awake()
		{
			transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			textMesh = GetComponent<TextMesh> ();
			textMesh.fontSize = 60;

			oldText = text;							//처음시작한 텍스트를 외부에서 변경시 확인하기 위함
			oldFontColor = Color.black;
			oldLineDesireWidth = lineDesireWidth;

			//Material이 없을 경우에 만들어준다.
			if (fontMaterial == null)
			{
				var textShader = Shader.Find ("GUI/Text Shader");
				fontMaterial = new Material( textShader );
			}
			Apply ();
		}
		public void Apply ()
		{
			// An out-of-range fontIndex leaves the current font and material unchanged.
			if (fontIndex >= fontDatas.Length)
				return;
			
			var font = fontDatas[fontIndex];
			textMesh.font = font;

			// The shared GUI text material takes the chosen font's atlas texture so the colour can
			// be set per instance.
			fontMaterial.mainTexture = font.material.mainTexture;	//폰트랑 메테리얼 입혀줌.
			GetComponent<Renderer>().material = fontMaterial;
		}
		// Use this for initialization
		void Start () {
			curLineDesireWidth = lineDesireWidth;
			MakeMultiLine ();
		}
		
		void OnDestroy ()
		{
			if (fontMaterial == null)
				return;

			// The material was created with new Material, so this component owns it and must
			// destroy it.
			Destroy( fontMaterial );
		}
		private void MakeMultiLine()
		{
			if (textMesh == null || fontMaterial == null)
				return;

			//입력된 텍스트가 2개 이하일 경우에는 멀티라인을 만들지 않는다.
			//파일파서에서 파일에서 가져온 값을 텍스트에 입력할때 텍스트가 ' ' 이렇게 하나가 입력될수도있기때문.
			if (text.Length <= 2)
			{
				textMesh.text = text;

				if(fontMaterial != null)
					fontMaterial.color = fontColor;
				return;
			}
			int startIndex = 0;
			string lineSoFar = string.Empty;
			List<int> lineList = new List<int>();
			
			for (int i=0; i<text.Length; ++i)
			{
				int length = 0;
				length = (i+1) - startIndex;

				lineSoFar = text.Substring(startIndex,length);

				textMesh.text = lineSoFar;


				// Renderer bounds are world-space; the 0.01 scale set in Awake means
				// lineDesireWidth is in world units, not font pixels.
				var width = GetComponent<Renderer>().bounds.extents.x *2;
				if (width >= curLineDesireWidth)
				{
					// The new line starts at the character that crossed the width, so that
					// character is measured again at the start of the next line.
					startIndex = i;

					lineList.Add( i );
				}
			}
			
			multiLineText = text;
			for (int i=0; i<lineList.Count; ++i)
			{
				int insertIndex = lineList[i];
				
				// Each earlier insert shifts later positions by one, so the i-th break index is
				// offset by i.
				insertIndex = insertIndex + i;
				
				multiLineText = multiLineText.Insert( insertIndex, "\n" );
			}
			textMesh.text = multiLineText;
			fontMaterial.color = fontColor;
		}
		private bool IsPropertyChanged()
		{
			// curLineDesireWidth is only copied from lineDesireWidth in Start, so later edits to
			// lineDesireWidth do not trigger a rebuild.
			if (oldText != text ||
			    oldLineDesireWidth != curLineDesireWidth ||
			    oldFontColor != fontColor)
				return true;
			
			return false;
		}
		private void StorePropetyToOld()
		{
			oldText = text;
			oldLineDesireWidth = curLineDesireWidth;
			oldFontColor = fontColor;
		}
		
		void LateUpdate()
		{
			if (fontMaterial == null)
				return;

			//매프래임마다 호출될때,
			//오브젝트 생성 후 txt파일에서 불러오는 Text의 경우 Awake()에서 Text값의 Text값을 변경하면; Awake에서 SetActive(false)이므로 여기서 Text변경을 체크해준다.
			//초기화만 될경우에는 font캐릭터를 새로 만드는 연산을 피하기 위해 변경 체크
			if( IsPropertyChanged())
			{
				MakeMultiLine();
				StorePropetyToOld ();
			}
		}
		public void SetText(string t)
		{
			text = t;
			MakeMultiLine();
		}
		public void SetAlpha(float alpha)
		{
			var color = fontMaterial.color;
			color.a = alpha;
			fontMaterial.color = color;
		}
	}
}
