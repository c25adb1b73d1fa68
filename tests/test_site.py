# Runs the site's jobs as a browser would, over HTTP against the site that "./run test" started.
import html, os, re, requests, subprocess

BASE = "http://127.0.0.1:%s/" % os.environ.get("PORT", "8080")
PAGE = BASE + "ecr_posnosetup.aspx?Sel=ECR_PosNoSetup"
EDIT = "ASPxGridView1$edit$"


def fields(page):
    """What the browser posts of the page's form: its inputs, and the chosen option of each select."""
    data = {}
    for tag in re.findall(r"<input[^>]*>", page):
        name, value = re.search(r'name="([^"]*)"', tag), re.search(r'value="([^"]*)"', tag)
        if name and 'type="submit"' not in tag:
            data[name[1]] = html.unescape(value[1]) if value else ""
    for attributes, options in re.findall(r"<select ([^>]*)>(.*?)</select>", page, re.S):
        chosen = re.search(r'selected="selected" value="([^"]*)"', options) or re.search(r'value="([^"]*)"', options)
        if "disabled" not in attributes:
            data[re.search(r'name="([^"]*)"', attributes)[1]] = html.unescape(chosen[1])
    return data


def click(session, page, argument, target="ASPxGridView1", **values):
    """Follows a grid's link, which posts the form back with that argument; values are what the user typed or chose."""
    values = {EDIT + name: value for name, value in values.items()}
    return session.post(PAGE, data=dict(fields(page), __EVENTTARGET=target, __EVENTARGUMENT=argument, **values)).text


def db(sql):
    return subprocess.run(["mysql", "-N", "dbo", "-e", sql], capture_output=True, text=True, check=True).stdout.split()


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


def index(page, number):
    return [n for n, row in enumerate(rows(page)) if "<td>%s</td>" % number in row][0]


def add(session, page, number, **values):
    return click(session, click(session, page, "new"), "update", ECR_NO=number, **values)


def test_add_register_stores_it_with_its_pos_key_and_a_log_row():
    session, response = sign_in("admin")
    page = add(session, response.text, "21", cbNO_STORE="002")
    assert any("<td>21</td>" in row and "台中店" in row for row in rows(page))
    assert db("select ECR_FLOOR, ECR_OPER, CREATE_ID from POS_ecrdat where ECR_NO = '21'") == ["002", "公共台", "系統管理員"]
    assert db("select count(*) from POS_key where NO_STORE = '002' and ECR_NO = '21'") == ["1"]
    assert db("select count(*) from SYS_statusrecord where MESG like 'ASPxGridView1_RowInserted : 0 (INSERT,,002,21,%'") == ["1"]


def test_add_checks_number_store_and_vendor():
    session, response = sign_in("admin")
    for number, values, error in [("", {}, "請輸入機號"), ("01", {"cbNO_STORE": "001"}, "該店機號已經存在"),
                                  ("22", {"cbECR_OPER": "專櫃自收銀", "cbVNDRNO": ""}, "請選擇廠商編號")]:
        page = add(session, response.text, number, **values)
        assert "新增錯誤" in page and error in page
        assert len(rows(page)) == len(rows(response.text))


def test_edit_register_stores_it_and_keeps_number_and_store():
    session, response = sign_in("admin")
    page = click(session, response.text, "edit:%d" % index(response.text, "01"))
    assert re.search(r'<input[^>]*value="01" readonly[^>]*ECR_NO', page) and re.search(r'<select[^>]*cbNO_STORE[^>]*disabled', page)
    click(session, page, "update", ECR_MEMO="櫃台", cbECR_OPER="美食餐廳", cbVNDRNO="V01")
    assert db("select ECR_NO, ECR_FLOOR, ECR_MEMO, ECR_OPER, VNDRNO from POS_ecrdat where MsgId = 'E1'") == ["01", "001", "櫃台", "美食餐廳", "V01"]


def test_delete_register_removes_it_and_its_pos_key():
    session, response = sign_in("admin")
    page = add(session, response.text, "23", cbNO_STORE="001")
    page = click(session, page, "delete:%d" % index(page, "23"))
    assert not any("<td>23</td>" in row for row in rows(page))
    assert db("select count(*) from POS_ecrdat where ECR_NO = '23'") == ["0"]
    assert db("select count(*) from POS_key where ECR_NO = '23'") == ["0"]
    assert db("select count(*) from SYS_statusrecord where MESG like 'ASPxGridView1_RowDeleted : 0 (DELETE,23,%'") == ["1"]
