/*
 * Checks the options menu: which check marks are lit, how the three tilt bars move, and that
 * touches change axis and inversion while OK saves them and asks for the player data menu.
 * marcadas and barras read this state through the names listed in Jogo.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Cenas
{
	private string marcadas()
	{
		return string.Join(",", Jogo.marcas.Where(nome => jogo.acha(nome).renderer.enabled));
	}

	private float[] barras()
	{
		// Rounding to three places lets the float positions compare exactly with the expected
		// literals.
		return Jogo.quadrados.Select(nome => (float)System.Math.Round(objeto(nome).position.x, 3)).ToArray();
	}

	[Fact]
	public void OpcoesMostramEixoEInversaoSalvos()
	{
		abre("menu_opcoes");
		Assert.Equal("opcao_eixo_x", marcadas());
		PlayerPrefs.SetString("rotacao_eixo", "z");
		PlayerPrefs.SetInt("rotacao_inverter", 1);
		abre("menu_opcoes");
		Assert.Equal("opcao_eixo_z,opcao_inverter", marcadas());
	}

	[Fact]
	public void OpcoesBarrasSeguemInclinacaoEToquesEscolhemESalvam()
	{
		abre("menu_opcoes");
		jogo.quadro("tilt=0.5,-1,0");
		Assert.Equal(new float[3] { 1.35f, 0f, 0.9f }, barras());
		jogo.quadro("click=opcao_eixo_y");
		Assert.Equal("opcao_eixo_y", marcadas());
		jogo.quadro("click=opcao_inverter tilt=0.5,-1,0");
		Assert.Equal("opcao_eixo_y,opcao_inverter", marcadas());
		jogo.quadro("tilt=0.5,-1,0");
		// With axis y and inversion the same tilt moves the first two bars, while the third stays
		// at 0.9.
		Assert.Equal(new float[3] { 0.45f, 1.8f, 0.9f }, barras());
		jogo.quadro("click=opcao_inverter passos=2");
		Assert.Equal("opcao_eixo_y", marcadas());
		jogo.quadro("click=opcao_inverter passos=0");
		Assert.Equal("opcao_eixo_y,opcao_inverter", marcadas());
		jogo.quadro("click=botao_ok passos=0");
		Assert.Equal("y", PlayerPrefs.GetString("rotacao_eixo"));
		Assert.Equal(1, PlayerPrefs.GetInt("rotacao_inverter"));
		Assert.Equal("menu_dados_jogador", Application.nivelPedido);
		jogo.troca();
		Assert.True(jogo.terminou);
	}
}
