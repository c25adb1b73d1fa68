# Runs the site's jobs as a browser would, over HTTP against the site that "./run test" started.
import html, os, re, requests

BASE = "http://127.0.0.1:%s/" % os.environ.get("PORT", "8080")
PAGE = BASE + "ecr_posnosetup.aspx?Sel=ECR_PosNoSetup"


def fields(page):
    """What the browser posts of the page's form: its inputs, and the chosen option of each select."""
    data = {}
    for tag in re.findall(r"<input[^>]*>", page):
        name, value = re.search(r'name="([^"]*)"', tag), re.search(r'value="([^"]*)"', tag)
        if name and 'type="submit"' not in tag:
            data[name[1]] = html.unescape(value[1]) if value else ""
    return data


def sign_in(user):
    session = requests.Session()
    page = session.get(BASE + "MainPage.aspx").text
    session.post(BASE + "MainPage.aspx", data=dict(fields(page), txtUser=user, btnSignIn="登入"))
    return session, session.get(PAGE)


def rows(page):
    return re.findall(r"<tr onmouseover=.*?</tr>", page, re.S)


def test_sign_in_reaches_the_page():
    session, response = sign_in("admin")
    assert response.url == PAGE
    assert len(rows(response.text)) == 4


def test_user_without_the_menu_right_is_sent_to_the_main_page():
    session, response = sign_in("guest")
    assert response.url == BASE + "MainPage.aspx?Sel=ECR_PosNoSetup"


def test_register_list_shows_store_and_password_mode_names():
    first = rows(sign_in("admin")[1].text)[0]
    assert "#FFBB33" in first
    assert re.search(r"<td>01</td><td><span[^>]*>台北店</span></td>.*<span[^>]*>輸入密碼</span>", first, re.S)


def test_store_user_sees_only_his_store():
    page = sign_in("taipei")[1].text
    assert len(rows(page)) == 2
    assert "台中店" not in page
