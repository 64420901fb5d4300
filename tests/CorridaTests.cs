/*
 * Race-scene tests: a track text file becoming pieces and grid slots, the player's colour being
 * saved or restored, laps counted from trigger events, the map camera modes, and the loading
 * screen handing off. Each test builds the scene with abre or corrida, then steps frames with
 * quadro event strings.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CorridaTests : Cenas
{
	[Fact]
	public void LargadaAplicaESalvaCorENomeECarregaPistaComCarrosNoGrid()
	{
		// A 3 by 9 loop: its border gives 9 + 2 + 9 = 20 pieces, the four '+' are curves and the
		// '>' in column 4 is the start facing east.
		File.WriteAllText(arquivoPista("pista1"), "+--->---+\n|       |\n+-------+\n");
		abre("principal", "1", "Ana", "0.5,0.25,1");
		Assert.Equal(new Color(0.5f, 0.25f, 1f), jogo.acha("objPista").GetComponent<principal>().carro.GetColor("_Color"));
		Assert.Equal(new string[4] { "0.5", "0.25", "1", "Ana" }, new string[4] { "R", "G", "B", "nome_principal" }.Select(chave => PlayerPrefs.GetString((chave.Length == 1) ? "cor_carro_principal_" + chave : chave)));
		Assert.False(pista.PistaInvalida);
		Assert.Equal(90, pista.iniDir);
		Assert.Equal(3, pista.rows);
		Assert.Equal(9, pista.cols);
		// Only instantiated pieces end in (Clone), keeping other children of objPista out of the
		// count.
		Transform[] pecas = objeto("objPista").filhos.Where(peca => peca.name.EndsWith("(Clone)")).ToArray();
		Assert.Equal(20, pecas.Length);
		Assert.Equal(4, pecas.Count(peca => peca.name == "curva(Clone)"));
		// Read row by row, 0, 8, 11 and 19 are the corners, 1 a top straight and 9 the left side.
		Assert.Equal(new float[6] { 90f, 90f, 180f, 0f, 0f, 270f }, new int[6] { 0, 1, 8, 9, 11, 19 }.Select(i => pecas[i].localEulerAngles.y));
		Assert.Equal("largada(Clone)", pecas[4].name);
		Assert.Equal(new Vector3(40f, 0f, 0f), pecas[4].localPosition);
		// Pole is just behind the start, against the race east, and left of the centre line.
		Assert.Equal(new Vector3(35f, 0f, 2f), pista.Posicao[1]);
		// Slot 6 lies 10 units further back than the pole and on the other side of the centre
		// line.
		Assert.Equal(25f, pista.Posicao[6].x, 3);
		Assert.Equal(-2f, pista.Posicao[6].z, 3);
		string[] carros = { "carroBot1", "carroBot2", "carroBot3", "carroBot4", "carroBot5", "carroPrincipal" };
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(pista.Posicao[i + 1], objeto(carros[i]).localPosition);
			Assert.Equal(90f, objeto(carros[i]).localEulerAngles.y);
		}
	}

	[Fact]
	public void PistaSemArquivoOuSemLargadaEhInvalida()
	{
		// Track 2 has no file, the 3 by 3 loop has no '>', and track 0 still loads.
		abre("principal", "2");
		Assert.True(pista.PistaInvalida);
		File.WriteAllText(arquivoPista("pista1"), "+-+\n| |\n+-+\n");
		abre("principal", "1");
		Assert.True(pista.PistaInvalida);
		abre("principal", "0");
		Assert.False(pista.PistaInvalida);
	}

	[Fact]
	public void CorPretaLeCorSalva()
	{
		PlayerPrefs.SetString("cor_carro_principal_R", "0.5");
		PlayerPrefs.SetString("cor_carro_principal_G", "0.25");
		PlayerPrefs.SetString("cor_carro_principal_B", "1");
		// Black is taken as no colour chosen, so the saved R, G and B prefs are loaded instead.
		principal.corPrincipal = new Color(0f, 0f, 0f);
		abre("principal", "0");
		Assert.Equal(new Color(0.5f, 0.25f, 1f), principal.corPrincipal);
		Assert.Equal(principal.corPrincipal, jogo.acha("objPista").GetComponent<principal>().carro.GetColor("_Color"));
	}

	[Fact]
	public void VoltaContaAoEntrarEmDepoisDentroDeAntesEDesfazDeRe()
	{
		corrida();
		contaVoltas voltas = jogo.carro.GetComponent<contaVoltas>();
		jogo.quadro("enter=depois");
		Assert.Equal(0, voltas.voltas);
		// Entering depois while inside antes counts the lap; leaving depois alone then takes it
		// back.
		jogo.quadro("exit=depois enter=antes enter=depois");
		Assert.Equal(1, voltas.voltas);
		jogo.quadro("exit=depois");
		Assert.Equal(0, voltas.voltas);
		jogo.quadro("enter=depois exit=antes exit=depois");
		Assert.Equal(1, voltas.voltas);
		Assert.Equal("1/2", objeto("voltas").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void MapaAlternaModosSegueCarroEGuardaModo()
	{
		corrida();
		Transform camera = objeto("cameraMapa");
		Vector3 carro = jogo.carro.transform.position;
		segue();
		Assert.Equal(carro.x, camera.position.x, 2);
		Assert.Equal(carro.y + 10f, camera.position.y, 2);
		Assert.Equal(carro.z, camera.position.z, 2);
		jogo.quadro("click=mapa");
		segue();
		Assert.Equal(carro.z - 1f, camera.position.z, 2);
		jogo.quadro("click=mapa");
		Assert.False(camera.active);
		// The new race starts with the map hidden, so the mode is kept across scenes; one more
		// click shows it with follow distance 0.
		corrida();
		Assert.False(objeto("cameraMapa").active);
		jogo.quadro("click=mapa");
		Assert.True(objeto("cameraMapa").active);
		Assert.Equal(0f, objeto("cameraMapa").GetComponent<CameraSmoothFollow>().distance);
	}

	private void segue()
	{
		for (int i = 0; i < 150; i++)
		{
			jogo.quadro("");
		}
	}

	[Fact]
	public void CarregandoCarregaONivelDado()
	{
		abre("menu_carregando", "menu_opcoes");
		Assert.Equal("menu_opcoes", jogo.cena);
		abre("menu_carregando", "creditos");
		Assert.True(jogo.terminou);
	}
}
